// Stand-in for the NGUI kit, which can't be had here: the members the scripts call. Clicks and
// presses reach the scripts as NGUI sends them, by SendMessage "OnClick" and "OnPress".
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public void AddChild(Transform child, bool sort)
	{
		child.parent = transform;
	}
}

public class UICamera : MonoBehaviour
{
	public static Vector3 lastWorldPosition;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public static class Localization
{
	public static string language = "English";
}

public class EventDelegate
{
	readonly Action callback;

	public EventDelegate(Action callback)
	{
		this.callback = callback;
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		return list != null && list.Exists(d => d.callback != null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
			if (d.callback != null)
				d.callback();
	}
}
