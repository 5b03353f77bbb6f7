/*
 * Animated-wing extra. On caps every aileron's maximum deflection at 80% of the value recorded at
 * init, and Off restores it; dragOnMachSpeed is not touched.
 */
using UnityEngine;

public class TGSpaceShuttle : TGWingAnimated {

    public override void Off() {
        for (int i = 0; i < lstAilerons.Length; i++) {
            lstAilerons[i].GetComponent<TGControlSurface>().maxDeflection = firstDeflection;
        }
    }

    public override void On() {
        for (int i = 0; i < lstAilerons.Length; i++) {
            lstAilerons[i].GetComponent<TGControlSurface>().maxDeflection = firstDeflection * 0.8f;
        }
    }
}
