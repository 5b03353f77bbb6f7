/*
 * Extra that toggles the child named _aerodynamics: On deactivates it and Off reactivates it.
 * initExtra, run from TGExtra.init, must find that child first.
 */
using UnityEngine;

public class TGCorsairWing : TGExtra {

    Transform centerOfGravity;

    public override void initExtra() {
        centerOfGravity = this.gameObject.transform.Find("_aerodynamics");
    }

    public override void Off() {
        centerOfGravity.gameObject.SetActive(true);
    }

    public override void On() {
        centerOfGravity.gameObject.SetActive(false);
    }
}
