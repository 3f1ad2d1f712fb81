/*
 * Keeps two prefab lists loaded from comma-separated text assets. Awake fills the level and
 * vegetation lists, and Reload later makes the level list match one map's list. The done flag is
 * false while Reload runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainLoader : MonoBehaviour {
	public List<GameObject> prefabs;
	public List<GameObject> vegPrefabs;
	public bool done;

	string[] prefab_names;

	void Awake(){		
		// load main map
		TextAsset t1=(TextAsset) Resources.Load("prefabs_levels");
		prefab_names=t1.text.Split(',');
				
		// The loop stops one short of the split length, so the last comma-separated entry is never
		// loaded.
		for(int p=0;p<prefab_names.Length-1;p++){
			
			prefabs.Add((GameObject) Resources.Load("PrefabsLevels/"+prefab_names[p]));
		}
	
		LoadVegetation();
		done=true;
	}

	public void Reload(){
		done=false;
		
		string mapName = "map"+Level.map;
		string mapPath= "MapsTXT/"+mapName;
		TextAsset t=(TextAsset) Resources.Load(mapPath);
		prefab_names=t.text.Split(',');		 
		
		// Drops each loaded prefab whose name is not in the new map list; i-- keeps the index on
		// the element that slid into the freed slot.
		for(int i=0;i<prefabs.Count;i++){
			if(!IsInList(prefabs[i].name)){
				prefabs.RemoveAt(i);
				i--;
			}
		}
				
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
		
		// Only names not already loaded are fetched, from Prefabs/ and not PrefabsLevels/; for
		// example, loaded A,B with map text B,C removes A and then loads only C.
		for(int i=0;i<prefab_names.Length-1;i++){
			if(!IsAPrefab(prefab_names[i])){
				prefabs.Add((GameObject) Resources.Load("Prefabs/"+prefab_names[i]));
			}
		}
		done=true;
	}
	
	void LoadVegetation(){
			
			// vegetation
			TextAsset t2=(TextAsset) Resources.Load("forest");
			string[] veg_names=t2.text.Split(',');	
			
			for(int i=0;i<veg_names.Length-1;i++){
				
				vegPrefabs.Add((GameObject) Resources.Load("Vegetation/"+veg_names[i]));
			}
			
		
	}
	bool IsAPrefab(string n){
		bool is_a_prefab=false;
		
		for(int p=0;p<prefabs.Count && !is_a_prefab;p++){
			if(prefabs[p].name==n){
				is_a_prefab=true;
			}
		}
		return is_a_prefab;
		
	}

	bool IsInList(string n){
		bool is_in_list=false;
		for(int p=0;p<prefab_names.Length && !is_in_list;p++){
			if(prefab_names[p]==n){
				is_in_list=true;
			}
		}
		return is_in_list;
		
	}
	
}
