/*
 * At start, finds the scene object named SPACE01. If it exists, every mesh renderer under it gets
 * a single material: the extra material from this object's aircraft creator.
 */
using UnityEngine;

public class TG747SCATexture : MonoBehaviour {

    // Use this for initialization
    void Start () {

        GameObject spaceShuttle = GameObject.Find("SPACE01");
        Debug.Log(spaceShuttle);
        if(spaceShuttle != null) {
            Material extraMaterial = GetComponent<TGAircraftCreator>().materialExtra;
            MeshRenderer[] meshes = spaceShuttle.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < meshes.Length; i++) {
                meshes[i].materials = new Material[1];
                meshes[i].material = extraMaterial;
            }
        }
	}
}
