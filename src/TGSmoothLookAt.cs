/*
 * Keeps the object turned toward target after other updates, either at once or eased by damping.
 * Start moves it to (0, 20, 0) and freezes any rigidbody's rotation.
 */
using UnityEngine;

public class TGSmoothLookAt : MonoBehaviour {

    public Transform target;
    public float damping = 6.0f;
    public bool smooth = true;

    void LateUpdate() {
        if (target) {
            if (smooth) {
                // Look at and dampen the rotation
                Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
                // Higher damping closes a larger share of the gap each frame, up to all of it once
                // the factor reaches 1.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            } else {
                // Just lookat
                transform.LookAt(target);
            }
        }
    }

    void Start() {
        // Make the rigid body not change rotation
        transform.position = new Vector3(0, 20, 0);
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }
}
