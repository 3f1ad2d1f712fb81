/*
 * Drives an animated gear shifter with reverse (-1), neutral (0) and gears 1 to 5 laid out as an H
 * pattern. A request comes either from the keyboard through SetGear, which accepts only
 * neighbouring slots, or from a tap release, where CalcNextGear picks the neighbouring slot
 * nearest the pointer; both only write gearNext. Update then commits gearNext to gearNumber no
 * sooner than delay seconds after the last change, sets the Animator's GearNumber, and notifies
 * listeners through the onGearbox delegates or a SendMessage fallback. Nothing is committed unless
 * all seven gear transforms are assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManualGearboxNGUI : MonoBehaviour
{
    public Transform gearR;
    public Transform gearN;
    public Transform gear1;
    public Transform gear2;
    public Transform gear3;
    public Transform gear4;
    public Transform gear5;

    /// <summary>
    /// Set only while the onGearbox delegates run, so handlers can read this instance and
    /// parameterGear; the null check stops a nested call from running them again.
    /// </summary>
    static public ManualGearboxNGUI current;
    public int parameterGear;

    public bool isKeyboard = true;
    public KeyCode keyCodeGearUp = KeyCode.R;
    public KeyCode keyCodeGearDown = KeyCode.F;

    public List<EventDelegate> onGearbox = new List<EventDelegate>();
	
	/// <summary>
	/// Minimum seconds between two committed gear changes.
	/// </summary>
	float delay = 0.5f;

    int gearNumber;

	Animator animator;

	/// <summary>
	/// True only when every gear transform was assigned in Start; Update and OnPress do nothing
	/// without it.
	/// </summary>
	bool isChecked = false;
	int gearNext;
	/// <summary>
	/// Reset only when a change is committed, so after an idle spell the next request is applied on
	/// the following frame.
	/// </summary>
	float timer = 0;

	void Start()
	{
		animator = GetComponent<Animator>();

		if (gearR != null && gearN != null && gear1 != null && gear2 != null && gear3 != null && gear4 != null && gear5 != null)
			isChecked = true;
		else
			Debug.LogWarning("Some 'gear' variables did not assign.");
	}

    void Update()
    {
		if (isChecked)
		{
			if (isKeyboard)
			{
				// Keys step from the committed gearNumber, not from the pending gearNext, so two
				// presses within the delay both start from the same gear and the later one wins.
				// From 5, "up" asks for 6 and SetGear rejects it.
				if (Input.GetKeyDown(keyCodeGearUp))
					SetGear(gearNumber + 1);

				else if (Input.GetKeyDown(keyCodeGearDown))
					SetGear(gearNumber - 1);
			}

			timer += Time.deltaTime;
			if (timer > delay)
			{
				// Both branches do the same thing; nothing happens while gearNext equals
				// gearNumber.
				if (gearNext > gearNumber)
				{
					gearNumber = gearNext;
					animator.SetInteger("GearNumber", gearNumber);
					timer = 0;

					SendMessageOnGearbox();
				}
				else if (gearNext < gearNumber)
				{
					gearNumber = gearNext;
					animator.SetInteger("GearNumber", gearNumber);
					timer = 0;

					SendMessageOnGearbox();
				}
			}
		}
    }
		
	void OnPress(bool isPressed)
	{
		// Acts on release, using NGUI's last world position of the pointer.
		if (isChecked && !isPressed)
			PointerDown(UICamera.lastWorldPosition);
	}
		
	void PointerDown(Vector3 pos)
	{
		CalcNextGear(pos);
	}

	/// <summary>
	/// Picks the nearest slot among the neighbours of the current gear. From R only neutral is
	/// reachable, and comparisons are strict, so a tie falls to the last branch: at neutral, equal
	/// distances to 1 and 2 give R.
	/// </summary>
	void CalcNextGear(Vector3 pos)
	{
		int gear = 0;
		if (gearNumber == -1)
		{
			gear = 0;
		}
		else if (gearNumber == 0)
		{
			float gear1_Distance = Vector3.Distance(gear1.position, pos);
			float gear2_Distance = Vector3.Distance(gear2.position, pos);
			float gearR_Distance = Vector3.Distance(gearR.position, pos);
			if (gear1_Distance < gear2_Distance && gear1_Distance < gearR_Distance)
				gear = 1;
			else if (gear2_Distance < gear1_Distance && gear2_Distance < gearR_Distance)
				gear = 2;	
			else 
				gear = -1;
		}
		else if (gearNumber == 1)
		{
			// N, 2
			float gearN_Distance = Vector3.Distance(gearN.position, pos);
			float gear2_Distance = Vector3.Distance(gear2.position, pos);	
			if (gearN_Distance < gear2_Distance)
				gear = 0;
			else
				gear = 2;
		}
		else if (gearNumber == 2)
		{
			// N, 1, 3
			float gearN_Distance = Vector3.Distance(gearN.position, pos);
			float gear1_Distance = Vector3.Distance(gear1.position, pos);
			float gear3_Distance = Vector3.Distance(gear3.position, pos);
			if (gear1_Distance < gearN_Distance && gear1_Distance < gear3_Distance)
				gear = 1;
			else if (gearN_Distance < gear3_Distance && gearN_Distance < gear1_Distance)
				gear = 0;
			else  // gear3_Distance
				gear = 3;
		}
		else if (gearNumber == 3)
		{
			// N, 2, 4
			float gearN_Distance = Vector3.Distance(gearN.position, pos);
			float gear2_Distance = Vector3.Distance(gear2.position, pos);
			float gear4_Distance = Vector3.Distance(gear4.position, pos);
			if (gear2_Distance < gearN_Distance && gear2_Distance < gear4_Distance)
				gear = 2;
			else if (gearN_Distance < gear4_Distance && gearN_Distance < gear2_Distance)
				gear = 0;
			else  // gear4_Distance
				gear = 4;
		}
		else if (gearNumber == 4)
		{
			// N, 3, 5
			float gearN_Distance = Vector3.Distance(gearN.position, pos);
			float gear3_Distance = Vector3.Distance(gear3.position, pos);
			float gear5_Distance = Vector3.Distance(gear5.position, pos);
			if (gear3_Distance < gearN_Distance && gear3_Distance < gear5_Distance)
				gear = 3;
			else if (gearN_Distance < gear5_Distance && gearN_Distance < gear3_Distance)
				gear = 0;
			else  // gear5_Distance
				gear = 5;
		}
		else if (gearNumber == 5)
		{	
			// N, 4
			float gearN_Distance = Vector3.Distance(gearN.position, pos);
			float gear4_Distance = Vector3.Distance(gear4.position, pos);	
			if (gearN_Distance < gear4_Distance)
				gear = 0;
			else
				gear = 4;
		}

		// Unlike SetGear, this always overwrites the pending gear.
		gearNext = gear;
	}

    void SendMessageOnGearbox()
    {
        // Valid delegates are run directly; otherwise "OnGearbox" is sent to every component on
        // this GameObject.
        if (EventDelegate.IsValid(onGearbox))
        {
			OnGearbox(gearNumber);
        }
        else
        {
            gameObject.SendMessage("OnGearbox", gearNumber, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnGearbox(int gear)
    {
        // This guard blocks re-entry while the delegates are running.
        if (current != null) return;
        current = this;

        parameterGear = gear;
        EventDelegate.Execute(onGearbox);

        current = null;
    }

	/// <summary>
	/// Returns true and queues the change only when index is a neighbour of the committed gear. For
	/// example, from 3 the moves 0, 2 and 4 are accepted and 5 is rejected; on false nothing
	/// changes.
	/// </summary>
	public bool SetGear(int index)
	{
		int number = gearNumber;
		bool isChanging = false;

		if (gearNumber == -1 && index == 0)
		{
			number = 0;
			isChanging = true;
		}
		else if (gearNumber == 0)
		{
			// 1, 2, R
			if (index == 1 || index == 2 || index == -1)
			{
				number = index;
				isChanging = true;
			}
		}
		else if (gearNumber == 1)
		{
			// N, 2
			if (index == 0 || index == 2)
			{
				number = index;
				isChanging = true;
			}
		}
		else if (gearNumber == 2)
		{
			// N, 1, 3
			if (index == 0 || index == 1 || index == 3)
			{
				number = index;
				isChanging = true;
			}
		}
		else if (gearNumber == 3)
		{
			// N, 2, 4
			if (index == 0 || index == 2 || index == 4)
			{
				number = index;
				isChanging = true;
			}
		}
		else if (gearNumber == 4)
		{
			// N, 3, 5
			if (index == 0 || index == 3 || index == 5)
			{
				number = index;
				isChanging = true;
			}
		}
		else if (gearNumber == 5)
		{	
			// N, 4
			if (index == 0 || index == 4)
			{
				number = index;
				isChanging = true;
			}
		}

		if (isChanging)
			gearNext = number;

		return isChanging;
	}

	/// <summary>
	/// Returns the committed gear, not a change still waiting on the delay.
	/// </summary>
	public int GetGear()
	{
		return gearNumber;
	}
}
