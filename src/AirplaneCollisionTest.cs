/*
 * Destroys the aircraft when it touches any trigger other than a finish-mission collider while
 * pitched or rolled too far, so only a level enough contact is survived. Start makes the mesh
 * collider a trigger so that contacts arrive through OnTriggerEnter.
 */
using UnityEngine;

public class AirplaneCollisionTest : MonoBehaviour
{

    private Transform myTransform;
    private TGDestroyAircraft destroyAircraft;
    // Use this for initialization
    void Start()
    {

        myTransform = GetComponent<Transform>();
        destroyAircraft = GameObject.FindObjectOfType<TGDestroyAircraft>();
        GetComponent<MeshCollider>().isTrigger = true;
    }
    private void OnTriggerEnter(Collider other)
    {
        if(!destroyAircraft.isDestroyed && other.gameObject.GetComponent<FinishMissionCollider>() == null)
        {
            // Euler angles read from 0 to 360, so this band means more than 15 degrees of pitch
            // either way: 20 or 340 (that is, -20) destroys the aircraft, while 10 or 350 does
            // not.
            if (myTransform.rotation.eulerAngles.x > 15 && myTransform.rotation.eulerAngles.x < 345)
            {
                destroyAircraft.DestroyAirplane();
            }
            else if (myTransform.rotation.eulerAngles.z > 30 && myTransform.rotation.eulerAngles.z < 330)
            {
                destroyAircraft.DestroyAirplane();
            }
        }
        
    }
}
