/*
 * Marks a GameObject for Radar and sets which sprite its icon uses.
 */
using UnityEngine;

public class RadarObject : MonoBehaviour {

    public Radar.RadarType type;
}
