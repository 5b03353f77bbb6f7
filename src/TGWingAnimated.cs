/*
 * Default animated-wing extra. On sets dragOnMachSpeed to 0.2 and cuts every aileron's maximum
 * deflection to 30% of the init value. Off sets dragOnMachSpeed back to 1 and restores the
 * deflection.
 */
using UnityEngine;

public class TGWingAnimated : TGExtra {


    public override void initExtra() {

    }

    public override void Off() {
        planeControl.dragOnMachSpeed = 1;
        for (int i = 0; i < lstAilerons.Length; i++) {
            lstAilerons[i].GetComponent<TGControlSurface>().maxDeflection = firstDeflection;
        }
    }

    public override void On() {
        planeControl.dragOnMachSpeed = 0.2f;
        for (int i = 0; i < lstAilerons.Length; i++) {
            lstAilerons[i].GetComponent<TGControlSurface>().maxDeflection = firstDeflection * 0.3f;
        }
    }
}
