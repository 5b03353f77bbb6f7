/*
 * Wing camera that works as a passenger view. enable sets GameCamera's passenger flag and puts any
 * HUD camera in window view; disable undoes both.
 */
using UnityEngine;

public class CameraWing : AircraftCamera {

    public CameraWing() {

    }

    public override void init() {
        if (alreadyInited()) return;
    }


    void Update() {

    }

    public override void enable() {
        GameCamera.isCameraPassanger = true;
        HUDCamera hudCamera = FindObjectOfType<HUDCamera>();
        if (hudCamera != null)
            hudCamera.setAirplaneWindowView(true);
    }
    public override void disable() {
        GameCamera.isCameraPassanger = false;
        HUDCamera hudCamera = FindObjectOfType<HUDCamera>();
        if (hudCamera != null)
            hudCamera.setAirplaneWindowView(false);

    }
}
