// Stand-in for the Cytaren ads and store SDK, which can't be had here: an interstitial is only
// logged, the rewarded video plays and reports success, and the store answers unpaid.
using System;
using UnityEngine;

public class CytarenSdk
{
	public static readonly CytarenSdk Instance = new CytarenSdk();
	/// <summary>
	/// The store's answer: unpaid, unless a test's own call sets it.
	/// </summary>
	public static bool paid;

	public void ShowInterstitial()
	{
		Debug.Log("CytarenSdk: interstitial shown");
	}

	public static void PlayVideo(Action onSuccess)
	{
		Debug.Log("CytarenSdk: rewarded video played");
		onSuccess();
	}

	public static void Purchase(string product, Action onSuccess)
	{
		Debug.Log("CytarenSdk: " + product + (paid ? " paid" : " not paid"));
		if (paid)
			onSuccess();
	}
}
