/*
 * Sets the wind, rolling and stall volumes from the aircraft's speed, ground contact, roll angle
 * and camera view, polled every 0.1 seconds by a repeating call started in Start. Start also
 * starts the looping sources and spawns the engine sound prefab under the aircraft.
 */
using UnityEngine;

public class TGPlaneSoundControl : MonoBehaviour
{
    public AudioSource Wind, Roll, Stall, Passanger, PassangerScreaming, Explosion, SeatBelt;
    public TGAerodynamicElement StressSoure;
    public float stallAngle;
    private AircraftInfo info;
    public TGWheelsManager wheelsManager;
    public TGPlaneControl planeControl;
    private Transform planeTransform;

    private int i;
    public bool OnGround;

    void Start()
    {
        wheelsManager = GetComponent<TGWheelsManager>();
        planeControl = GetComponent<TGPlaneControl>();
        info = GetComponent<AircraftInfo>();
        planeTransform = planeControl.gameObject.transform;
        //initial set
        Wind.Play();
        Roll.Play();
        Stall.Play();
        if(Passanger != null) {
            Passanger.Stop();
            Destroy(Passanger);
            Passanger = null;
        }
        if (PassangerScreaming != null) {
            PassangerScreaming.Stop();
            Destroy(PassangerScreaming);
            PassangerScreaming = null;
        }
        if (PassangerScreaming != null) {
           Passanger.Play();
           PassangerScreaming.Play();
        }
        
        GameObject ambientSound = (GameObject)Resources.Load("AircraftCreator/CommonItens/SoundEngineRC");

        GameObject ambientSoundInstance = Instantiate(ambientSound);
        ambientSoundInstance.transform.parent = this.transform;
        ambientSoundInstance.transform.localPosition = Vector3.zero;
        // Volumes update ten times a second, so each fade step below is tied to this interval.
        InvokeRepeating("updateAudios", 0.1f, 0.1f);
    }

    public void updateAudios()
    {
        OnGround = wheelsManager.grounded;
        float plVelocity = planeControl.Speed;
        // Capping Speed at 100 maps 0 to 100 m/s onto a wind volume of 0 to 1.
        plVelocity = (plVelocity > 100) ? 100 : plVelocity;
        Wind.volume = plVelocity / 100;

        // Jets and WW2 aircraft hear wind only from the cockpit or passenger camera, at a quarter
        // or half level; other types mute wind in those two views.
        if(info.aircraftType == AircraftBuilder.AircraftPadrao.Jato) {
            Wind.volume = Wind.volume / 4;
            Wind.volume = (GameCamera.isCameraCockpit || GameCamera.isCameraPassanger) ? Wind.volume : 0;
            
        } else if(info.aircraftType == AircraftBuilder.AircraftPadrao.WW2) {
            Wind.volume = Wind.volume / 2;
            Wind.volume = (GameCamera.isCameraCockpit || GameCamera.isCameraPassanger) ? Wind.volume : 0;
            
        } else {
            Wind.volume = (GameCamera.isCameraCockpit || GameCamera.isCameraPassanger) ? 0 : Wind.volume;

            if(PassangerScreaming != null) {
                // Maps the roll angle from 0–360 to -180–180, so more than 90 either way means
                // inverted; 270 becomes -90.
                float ajustedZAngle = (planeTransform.eulerAngles.z >= 180) ? planeTransform.eulerAngles.z - 360 : planeTransform.eulerAngles.z;
                bool shouldPlayScreamingSound = Mathf.Abs(ajustedZAngle) > 90 && (GameCamera.isCameraPassanger || GameCamera.isCameraCockpit);

                float tempVolume = PassangerScreaming.volume;
                float passangerScreamingIncrement = 0.1f;
                // Each call moves the scream volume 0.1 toward 1 or toward 0, so a full fade takes
                // about one second.
                tempVolume = (shouldPlayScreamingSound) ? (tempVolume < 1) ? tempVolume + passangerScreamingIncrement : 1 : (tempVolume > 0) ? tempVolume - passangerScreamingIncrement : 0;
                
                PassangerScreaming.volume =  tempVolume;

                if(Passanger != null) {
                    Passanger.volume = (GameCamera.isCameraCockpit) ? 0 : (GameCamera.isCameraPassanger) ? (shouldPlayScreamingSound) ? 1 - tempVolume : 1 : 0;
                }
            }

        }

        if (OnGround) {
            // Rolling volume is a tenth of the speed, capped at 0.8: 5 m/s gives 0.5, and 8 m/s or
            // more gives 0.8.
            Roll.volume = plVelocity * 10 / 100;
        }
        else {
            Roll.volume = 0;
        }
        Roll.volume = (Roll.volume > 0.8f) ? 0.8f : Roll.volume;
        Roll.pitch = (GameCamera.isCameraCockpit || GameCamera.isCameraPassanger) ? 0.8f : 1;

        // The stall sound is fully on or off; the check for IAS above 5 keeps it silent when
        // nearly stopped.
        if (planeControl.AngleOfAttack > stallAngle && planeControl.IAS > 5) {
            Stall.volume = 1;
        }
        else {
            Stall.volume = 0;
        }
    }
}
