/*
 * Frees unused assets and forces garbage collection, then starts loading the next scene
 * asynchronously based on Level.loadGame.
 */
using UnityEngine;
using System.Collections;

public class LoadGameplay : MonoBehaviour {
	
	AsyncOperation async;
	// Use this for initialization
	void Start () {
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		// A value of 1 loads Gameplay with showads cleared; any other value loads MainMenu with
		// showads set.
		if(Level.loadGame==1)
		{
			Level.showads=0;
			async = Application.LoadLevelAsync("Gameplay");
		}
		else
		{
			Level.showads=1;
			async = Application.LoadLevelAsync("MainMenu");
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	IEnumerator LoadALevel(string levelName)
    {
            async = Application.LoadLevelAsync(levelName);
			yield return async;
    }
}
