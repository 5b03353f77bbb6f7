using UnityEngine;

public abstract partial class AircraftCamera : MonoBehaviour {
    public abstract void init();
    public abstract void enable();
    public abstract void disable();
}
