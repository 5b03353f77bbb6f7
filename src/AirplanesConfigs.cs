/*
 * Holds per-aircraft tuning values that are set in the Inspector: climb rate, takeoff distance,
 * cruising altitude and turn radius for each of four aircraft types. Each getter switches on the
 * aircraft type and returns the matching field. Any enum value without its own case falls back to
 * the Cessna value, so an unknown type still gets usable numbers instead of zero.
 */
using UnityEngine;

public class AirplanesConfigs : MonoBehaviour
{

    /// <summary>
    /// One field per aircraft type for each quantity. The getters below read these fields but never
    /// write them.
    /// </summary>
    public float fighterClimbRate,cessnaClimbRate,jatoClimbRate,ww2ClimbRate;
    public float fighterDistanceToTakeoff, cessnaDistanceToTakeoff, jatoDistanceToTakeoff, ww2DistanceToTakeoff;
    public float fighterFlyingAltitude, cessnaFlyingAltitude, jatoFlyingAltitude, ww2FlyingAltitude;
    public float fighterTurnRadius, cessnaTurnRadius, jatoTurnRadius, ww2TurnRadius;

    public float GetClimbRate(AircraftBuilder.AircraftPadrao type)
    {
        switch (type)
        {
            case AircraftBuilder.AircraftPadrao.Cessna:
                return cessnaClimbRate;
            case AircraftBuilder.AircraftPadrao.Fighter:
                return fighterClimbRate;
            case AircraftBuilder.AircraftPadrao.Jato:
                return jatoClimbRate;
            case AircraftBuilder.AircraftPadrao.WW2:
                return ww2ClimbRate;
            // Any type not listed above gets the Cessna climb rate.
            default:
                return cessnaClimbRate;
        }
    }

    public float GetDistanceToTakeOff(AircraftBuilder.AircraftPadrao type)
    {
        switch (type)
        {
            case AircraftBuilder.AircraftPadrao.Cessna:
                return cessnaDistanceToTakeoff;
            case AircraftBuilder.AircraftPadrao.Fighter:
                return fighterDistanceToTakeoff;
            case AircraftBuilder.AircraftPadrao.Jato:
                return jatoDistanceToTakeoff;
            case AircraftBuilder.AircraftPadrao.WW2:
                return ww2DistanceToTakeoff;
            // Same Cessna fallback as in GetClimbRate.
            default:
                return cessnaDistanceToTakeoff;
        }
    }

    public float GetFlyingAltitude(AircraftBuilder.AircraftPadrao type)
    {
        switch (type)
        {
            case AircraftBuilder.AircraftPadrao.Cessna:
                return cessnaFlyingAltitude;
            case AircraftBuilder.AircraftPadrao.Fighter:
                return fighterFlyingAltitude;
            case AircraftBuilder.AircraftPadrao.Jato:
                return jatoFlyingAltitude;
            case AircraftBuilder.AircraftPadrao.WW2:
                return ww2FlyingAltitude;
            // Same Cessna fallback as in GetClimbRate.
            default:
                return cessnaFlyingAltitude;
        }
    }

    public float GetTurnRadius(AircraftBuilder.AircraftPadrao type)
    {
        switch (type)
        {
            case AircraftBuilder.AircraftPadrao.Cessna:
                return cessnaTurnRadius;
            case AircraftBuilder.AircraftPadrao.Fighter:
                return fighterTurnRadius;
            case AircraftBuilder.AircraftPadrao.Jato:
                return jatoTurnRadius;
            case AircraftBuilder.AircraftPadrao.WW2:
                return ww2TurnRadius;
            // Same Cessna fallback as in GetClimbRate.
            default:
                return cessnaTurnRadius;
        }
    }
}
