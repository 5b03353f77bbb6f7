/*
 * Destroys the aircraft when this trigger touches anything tagged Ground or Obstacle. It calls
 * TGDestroyAircraft.DestroyAirplane at most once per component, guarded by onetime, and not at all
 * once that object reports isDestroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DetectCollision : MonoBehaviour {
    
    bool onetime;
    TGDestroyAircraft tgDestroy;

    void Start()
    {
        tgDestroy = FindObjectOfType<TGDestroyAircraft>();
    }

    void OnTriggerEnter(Collider other)
    {
        
        // The object is looked up again here because Start may have run before any
        // TGDestroyAircraft existed.
        if (tgDestroy == null)
        {
            tgDestroy = FindObjectOfType<TGDestroyAircraft>();
        }
        if (other.gameObject.tag == "Ground" && !onetime && !tgDestroy.isDestroyed)
        {
            tgDestroy.DestroyAirplane();
            onetime = true;

        }
        if (other.gameObject.tag == "Obstacle" && !onetime && !tgDestroy.isDestroyed)
        {
            tgDestroy.DestroyAirplane();
            onetime = true;
        }
    }

    /// <summary>
    /// Repeats the test on every physics step of contact, so a touch skipped on entry is still
    /// acted on while it lasts.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (tgDestroy == null)
        {
            tgDestroy = FindObjectOfType<TGDestroyAircraft>();
        }
        if (other.gameObject.tag == "Ground" && !tgDestroy.isDestroyed && !onetime)
        {
            tgDestroy.DestroyAirplane();
            onetime = true;
        }
            if (other.gameObject.tag == "Obstacle" && !tgDestroy.isDestroyed && !onetime)
        {
            tgDestroy.DestroyAirplane();
            onetime = true;
        }
    }
}
