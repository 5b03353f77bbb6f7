/*
 * At start, sets the local height to 0.03 for each wheel after the first whose local x is exactly
 * 0. It also shortens the orbit distance to 15 when a CameraOrbit with a TGMouseOrbit exists.
 */
using UnityEngine;

public class TGRedBaron : MonoBehaviour {

	// Use this for initialization
	void Start () {
        TGWheelsManager tw = GetComponent<TGWheelsManager>();
        for (int i = 1; i < tw.wheels.Length; i++)
        {
            
            if (tw.wheels[i].transform.localPosition.x == 0)
            {
                tw.wheels[i].transform.localPosition = new Vector3(tw.wheels[i].transform.localPosition.x,0.03f, tw.wheels[i].transform.localPosition.z);
            }
        }

        CameraOrbit cameraOrbit = UnityEngine.Object.FindObjectOfType<CameraOrbit>();
        if (cameraOrbit != null)
        {
            TGMouseOrbit tgM = cameraOrbit.GetComponent<TGMouseOrbit>();
            if (tgM != null)
                tgM.distance = 15;
        }
    }
	
	// Update is called once per frame

	void Update () {
	
	}
}
