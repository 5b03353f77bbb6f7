/*
 * Plain data for one ring placement: position, rotation and distance.
 */
using UnityEngine;

public class RingPosition
{

    public Vector3 position;
    public Quaternion rotation;
    public float distance;
}
