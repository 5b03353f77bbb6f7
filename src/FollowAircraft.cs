/*
 * Keeps this object at a fixed offset from objeto without being its child. Start records its own
 * world position and local Euler angles as the offset, then unparents it, which keeps its world
 * pose. Update adds the target's position and Euler angles to that offset each frame.
 */
using UnityEngine;

public class FollowAircraft : MonoBehaviour {

    public GameObject objeto;
    Vector3 firstPosition;
    Vector3 firstRotation;
    Vector3 deslocPosition = Vector3.zero;
    Vector3 deslocRotation = Vector3.zero;

    // Use this for initialization
    void Start () {
        firstPosition = transform.position;
        firstRotation = transform.localEulerAngles;
        gameObject.transform.parent = null;
    }
	
	// Update is called once per frame
	void Update () {
	
        if (objeto != null)
        {
            // The recorded position acts as an offset, not a point. Starting at (0,5,-10) with
            // objeto at (100,0,0) gives (100,5,-10).
            deslocPosition.x = firstPosition.x + objeto.transform.position.x;
            deslocPosition.y = firstPosition.y + objeto.transform.position.y;
            deslocPosition.z = firstPosition.z + objeto.transform.position.z;

            // Angles are summed per axis. A start of (0,90,0) with objeto at (10,0,0) gives
            // (10,90,0).
            deslocRotation.x = firstRotation.x + objeto.transform.localEulerAngles.x;
            deslocRotation.y = firstRotation.y + objeto.transform.localEulerAngles.y;
            deslocRotation.z = firstRotation.z + objeto.transform.localEulerAngles.z;

            transform.position = deslocPosition;
            transform.localEulerAngles = deslocRotation;
        }

         
      
    }
}
