/*
 * A behaviour with no members beyond what MonoBehaviour gives.
 */
using UnityEngine;

public class Waypoints : MonoBehaviour
{
}
