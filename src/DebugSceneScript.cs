using UnityEngine;

public class DebugSceneScript : MonoBehaviour
{
    public GameObject prefabToInstall;
    // Use this for initialization
    void Start()
    {
        GameObject teste = Instantiate(prefabToInstall);
        teste.GetComponent<TGAircraftCreator>().install();
        teste.transform.position = new Vector3(0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
