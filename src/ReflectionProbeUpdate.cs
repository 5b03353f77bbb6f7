/*
 * Re-renders the ReflectionProbe on the same object every updateTime seconds, starting at once.
 * Start replaces any probe assigned in the inspector with GetComponent's result, and schedules
 * nothing if none is found.
 */
using UnityEngine;

public class ReflectionProbeUpdate : MonoBehaviour
{
    public ReflectionProbe probe;
    public float updateTime = 1;

    void Start()
    {
        probe = GetComponent<ReflectionProbe>();
        if (probe)
        {
            // The interval is read once here, so later changes to updateTime do not affect the
            // repeat rate.
            InvokeRepeating("UpdateProbe", 0, updateTime);
        }
    }

    void DebugLight()
    {

    }

    void UpdateProbe()
    {

        if (probe)
        {
            probe.RenderProbe();
        }
    }
}
