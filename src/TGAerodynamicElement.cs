using UnityEngine;

// A part of the aircraft that meets the airflow (TGPlaneSoundControl keeps one as its stress
// sound source).
public class TGAerodynamicElement : MonoBehaviour {
}
