/*
 * Holds the gameplay level's Map; Program hands this object to Minimap.
 */
using UnityEngine;

public class MainGameplay : MonoBehaviour
{
	public Map map;
}
