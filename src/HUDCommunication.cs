/*
 * Communication panel whose init only runs the shared once-only guard. seatBeltOnOff plays the
 * seat-belt clip on every call, and does nothing if no sound controller exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDCommunication : HUDScript
{

    public override void init()
    {
        if (alreadyInited())
        {
            return;
        }
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void seatBeltOnOff()
    {
        TGPlaneSoundControl tgPlaneSoundControl = FindObjectOfType<TGPlaneSoundControl>();
        if (tgPlaneSoundControl != null)
        {
            tgPlaneSoundControl.SeatBelt.Play();
        }
        
    }
}
