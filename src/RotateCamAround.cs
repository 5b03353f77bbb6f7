/*
 * Sway object that also orbits around lookObject's position on world up each frame, at speed
 * degrees per second.
 */
using UnityEngine;

public class RotateCamAround : HeadMovement {
    public GameObject lookObject;
    public float speed = 1;

    protected override void MainMovement() {
        transform.RotateAround(lookObject.transform.position, Vector3.up, -speed * Time.deltaTime);
    }
}
