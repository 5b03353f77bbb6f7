/*
 * Placed on spawned mission targets, it reports a pass to MissionController according to the
 * object's tag. Balloons count as soon as something enters their trigger, while goals, rings and
 * poles count on exit, after the object has gone through. Each target destroys itself on its first
 * report; Destroy takes effect at the end of the frame, so the controller calls after it still
 * run.
 */
using UnityEngine;

public class MissionsColliders : MonoBehaviour
{
    MissionController mc;
    void Start()
    {
        // Caches the scene's controller once, so a target spawned in a scene without one has a
        // null mc.
        mc = FindObjectOfType<MissionController>();
    }
    void OnTriggerEnter(Collider other)
    {
        if (this.gameObject.tag == ("balloon"))
        {
            Destroy(gameObject);
            mc.colliderComplete("BALLOON \nDESTROYED");
            mc.CheckMissionIsCompleted((int)DefinitionMission.MissionType.Balloon);//balloon id
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (this.gameObject.tag == ("square"))
        {
            Destroy(gameObject);
            mc.colliderComplete("GOAL \nPASSED");
            mc.CheckMissionIsCompleted((int)DefinitionMission.MissionType.Square);//goal id
        }
        else if (this.gameObject.tag == ("ring"))
        {
            Destroy(gameObject);
            mc.colliderComplete("RING \nPASSED");
            mc.CheckMissionIsCompleted((int)DefinitionMission.MissionType.Ring);//Ring id
        }
        else if (this.gameObject.tag == ("pole"))
        {
            Destroy(gameObject);
            mc.colliderComplete("POLE \nPASSED");
            mc.CheckMissionIsCompleted((int)DefinitionMission.MissionType.PassBehindPole);//Pole id
        }
    }
}
