/*
 * Adds starter torque to a TGSimpleEngine at a rate of speed per second.
 */
using UnityEngine;

public class TGEngineStarter : MonoBehaviour 
{

    public float starterRpm;
    public float speed;

    private float curTorque;
    
    void Start() 
    {

    }

    public void startEngine(TGSimpleEngine engine) 
    {
        // Above starterRpm this subtraction cancels the addition below, so torque builds only
        // while rpm is at or below starterRpm.
        if (engine.rpm > starterRpm) 
        {
            engine.addedTorque -= speed * Time.deltaTime;
        }
        
        engine.addedTorque += speed * Time.deltaTime;
    }
}
