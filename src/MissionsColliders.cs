using UnityEngine;

public class MissionsColliders : MonoBehaviour
{
    MissionController mc;
    void Start()
    {
        mc = FindObjectOfType<MissionController>();
    }
    void OnTriggerEnter(Collider other)
    {
        if (this.gameObject.tag == ("balloon"))
        {
            Destroy(gameObject);
            mc.colliderComplete("BALLOON \nDESTROYED");
            mc.CheckMissionIsCompleted(12);//balloon id
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (this.gameObject.tag == ("square"))
        {
            Destroy(gameObject);
            mc.colliderComplete("GOAL \nPASSED");
            mc.CheckMissionIsCompleted(13);//goal id
        }
        else if (this.gameObject.tag == ("ring"))
        {
            Destroy(gameObject);
            mc.colliderComplete("RING \nPASSED");
            mc.CheckMissionIsCompleted(11);//Ring id
        }
        else if (this.gameObject.tag == ("pole"))
        {
            Destroy(gameObject);
            mc.colliderComplete("POLE \nPASSED");
            mc.CheckMissionIsCompleted(10);//Pole id
        }
    }
}
