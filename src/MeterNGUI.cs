/*
 * Turns a needle toward the value set by SetValue, moving at most valueMax every smoothReverseTime
 * seconds and clamping the value to 0 to valueMax.
 */
using UnityEngine;

public class MeterNGUI : MonoBehaviour 
{

	public float angleZMin;
    public float angleZMax = 180f;
    public float valueMax = 1f;

    public Transform arrow;

	public float smoothReverseTime = 0.3f;

	private float value;
    private float nextValue;

    private float angle;

	void Start () 
	{
        // Degrees per unit of value; with 0 to 180 and valueMax 1 this gives 180.
        angle = (angleZMax - angleZMin) / valueMax;
	}

	void Update () 
	{
        if (nextValue != value)
        {
            float sign = Mathf.Sign(nextValue - value);
            float offset = Mathf.Abs(nextValue - value);

            // With valueMax 1, smoothReverseTime 0.3 and a 0.016 s frame, the step is about 0.053
            // per frame.
            float maxOffset = valueMax / smoothReverseTime * Time.deltaTime;

            if (offset > maxOffset)
                offset = maxOffset;

            float fixValue = value + offset * sign;
            // When the value is clamped, offset is recomputed so the needle turns only by the real
            // change, and nextValue is clamped too so the movement stops.
            if (fixValue > valueMax)
            {
                offset = valueMax - value;
                value = valueMax;
                nextValue = valueMax;
            }
            else if (fixValue < 0)
            {
                offset = value;
                value = 0;
                nextValue = 0f;
            }
            else
                value = fixValue;

            Vector3 e = arrow.rotation.eulerAngles;
            // The rotation is added to the current z angle rather than set outright, so the
            // needle's starting rotation must match a value of 0.
            arrow.rotation = Quaternion.Euler(new Vector3(e.x, e.y, e.z + angle * offset * sign));
        }
	}

    public void SetValue(float val)
    {
        nextValue = val;
    }

    public float GetValue()
    {
        return value;
    }
}
