using UnityEngine;

/// <summary>
/// Keeps the camera on its target, which may change at any time.
/// </summary>
public class CamFixed : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		transform.position = target.position;
	}
}
