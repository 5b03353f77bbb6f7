/*
 * Airbrake extra. On quadruples the aeroBrake value recorded at init, triples every aileron's
 * maximum deflection and shows the spoiler HUD. Off restores both recorded values and hides the
 * HUD. With a recorded aeroBrake of 0.5, On sets 2.
 */
using UnityEngine;

public class TGF15Break : TGExtra {
    private AirplaneController airplane;
    private float firstBreak;
    // Use this for initialization
    public override void initExtra() {
        airplane = GetComponent<AirplaneController>();
        firstBreak = planeControl.aeroBrake;
    }

    public override void Off() {
        for (int i = 0; i < lstAilerons.Length; i++) {
            lstAilerons[i].GetComponent<TGControlSurface>().maxDeflection = firstDeflection;
        }
        airplane.setSpoilerHud(false);
        planeControl.aeroBrake = firstBreak;
    }

    public override void On() {
        planeControl.aeroBrake = firstBreak * 4;
        for (int i = 0; i < lstAilerons.Length; i++) {
            lstAilerons[i].GetComponent<TGControlSurface>().maxDeflection = firstDeflection * 3.0f;
        }
        airplane.setSpoilerHud(true);
    }
}
