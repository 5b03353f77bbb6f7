using UnityEngine;

public class DebugSceneScript : MonoBehaviour
{
    public GameObject prefabToInstall;
    // Use this for initialization
    void Start()
    {
        GameObject aircraft = Instantiate(prefabToInstall);
        aircraft.GetComponent<TGAircraftCreator>().install();
        aircraft.transform.position = new Vector3(0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
