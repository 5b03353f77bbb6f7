/*
 * Passenger-style camera. enable sets the shared GameCamera passenger flag, which holds the field
 * of view at its standard value, and switches any HUD camera to window view; disable clears both.
 */
using UnityEngine;

public class CameraTurbine : AircraftCamera {

    public CameraTurbine() {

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
