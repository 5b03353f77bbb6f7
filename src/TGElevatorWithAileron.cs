/*
 * Each physics step copies aileron input into extra elevator deflection. A positive axis goes to
 * the right elevator, and a negative one goes to the left with its sign flipped. A zero axis
 * writes nothing here.
 */
using UnityEngine;

public class TGElevatorWithAileron : MonoBehaviour {

    AirplaneController airplaneController;
    // Use this for initialization
    void Start () {        
        airplaneController = GetComponent<AirplaneController>();
    }
	
	void FixedUpdate () {
        if (airplaneController.axisAileron != 0) {
            if (airplaneController.axisAileron > 0)
                airplaneController.elevatorRightPlusDeflection = airplaneController.axisAileron;
            else
                airplaneController.elevatorLeftPlusDeflection = -airplaneController.axisAileron;

        }        
    }
}
