using UnityEngine;

public class CurveExporter : MonoBehaviour {

    public AnimationCurve[] curves;
    // Use this for initialization
    void Start() {



    }

    // Update is called once per frame
    void Update() {

    }
}
