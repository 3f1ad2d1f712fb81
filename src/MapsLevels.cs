using UnityEngine;

public class MapsLevels : MonoBehaviour {

    /// <summary>
    /// Returns 0 for every mode and level.
    /// </summary>
    public static int GetMap(int mode, int lvl)
    {
        int map_id = 0;
        return map_id;
    }



}
