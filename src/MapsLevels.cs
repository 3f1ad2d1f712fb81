/*
 * Returns map 0 for every mode and level pair, ignoring both arguments.
 */
using UnityEngine;

public class MapsLevels : MonoBehaviour {

    public static int GetMap(int mode, int lvl)
    {
        return 0;
    }



}
