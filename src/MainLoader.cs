using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the prefab lists a level is built from; done is false while Reload is rebuilding them and
/// true once the list matches the current map.
/// </summary>
public class MainLoader : MonoBehaviour {
	public List<GameObject> prefabs;
	public List<GameObject> vegPrefabs;
	public bool done;

	string[] pf;

	void Awake(){		
		// load main map
		string mapPath="prefabs_levels";
		TextAsset t1=(TextAsset) Resources.Load(mapPath);
		pf=t1.text.Split(',');
				
		// Stops one short because the file ends with a comma, so the last split entry is empty.
		for(int p=0;p<pf.Length-1;p++){
			
			prefabs.Add((GameObject) Resources.Load("PrefabsLevels/"+pf[p]));
		}
	
		LoadVegetation();
		done=true;
	}

	public void Reload(){
		done=false;
		
		string mapName = "map"+Level.map;
		string mapPath= "MapsTXT/"+mapName;
		TextAsset t=(TextAsset) Resources.Load(mapPath);
		pf=t.text.Split(',');		 
		
		// Drops loaded prefabs the new map does not name; i steps back after RemoveAt so the
		// element shifted into slot i is still checked.
		for(int i=0;i<prefabs.Count;i++){
			if(!IsInList(prefabs[i].name)){
				prefabs.RemoveAt(i);
				i--;
			}
		}
				
		// Runs after removal so the dropped prefabs have no list reference left and can be
		// unloaded before the new ones load.
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
		
		// Only names not already held are loaded, so prefabs shared between maps are not loaded
		// twice.
		for(int i=0;i<pf.Length-1;i++){
			if(!IsAPrefab(pf[i])){
				prefabs.Add((GameObject) Resources.Load("Prefabs/"+pf[i]));
			}
		}
		done=true;
	}
	
	void LoadVegetation(){
			
			// vegetation
			TextAsset t2=(TextAsset) Resources.Load("forest");
			string[] vg=t2.text.Split(',');	
			
			for(int i=0;i<vg.Length-1;i++){
				
				vegPrefabs.Add((GameObject) Resources.Load("Vegetation/"+vg[i]));
			}
			
		
	}
	bool IsAPrefab(string n){
		bool is_a_p=false;
		
		for(int p=0;p<prefabs.Count && !is_a_p;p++){
			if(prefabs[p].name==n){
				is_a_p=true;
			}
		}
		return is_a_p;
		
	}

	bool IsInList(string n){
		bool is_a_p=false;
		for(int p=0;p<pf.Length && !is_a_p;p++){
			if(pf[p]==n){
				is_a_p=true;
			}
		}
		return is_a_p;
		
	}
	
}
