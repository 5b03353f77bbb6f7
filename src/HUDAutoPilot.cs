/*
 * Keeps the autopilot's four targets (speed, heading, vertical speed, altitude) and shows them on
 * digital readouts. While the autopilot is engaged, it sends them to the aircraft's autopilot
 * every 0.1 s. autoPilotOnOff flips a static flag, seeds any zero target from the plane's current
 * state, and starts or stops the repeating push. Each set* method steps a value, and its do*
 * partner clamps it and refreshes its readout.
 */
using UnityEngine;

public class HUDAutoPilot : HUDScript
{

    public HUDDigital IAS;
    public HUDDigital heading;
    public HUDDigital verticalSpeed;
    public HUDDigital altitude;

    /// <summary>
    /// Static, so its value is shared by every instance and visible to other classes.
    /// </summary>
    public static bool autoPilotOn = false;
    int iasValue = 0;
    int headingValue = 0;
    int verticalSpeedValue = 0;
    int altitudeValue = 0;
    int ctd = 0;

    TGAutoPilot autoPilot;

    public override void init()
    {
        if (alreadyInited())
        {
            return;
        }
        IAS.setNumber(0);
        heading.setNumber(0);
        verticalSpeed.setNumber(0);
        altitude.setNumber(0);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Presets the targets, then toggles. Toggling only seeds zero targets, so these presets
    /// survive, except vertical speed, which is recomputed from altitude. If the autopilot was
    /// already on, this call turns it off and zeroes everything instead.
    /// </summary>
    void forceAutoPilot()
    {
        iasValue = 120;
        headingValue = 1;
        verticalSpeedValue = 1800;
        altitudeValue = 200;
        autoPilotOnOff();
        doIAS();
        doHeading();
        doVerticalSpeed();
        doAltitude();
    }

    void Update()
    {
    }

    public void autoPilotOnOff()
    {
        autoPilotOn = !autoPilotOn;

        if (autoPilot == null)
        {
            autoPilot = FindObjectOfType<TGAutoPilot>();
        }
        autoPilot.autoPilotOnOff(autoPilotOn);

        if (autoPilotOn)
        {
            TGPlaneControl plane = FindObjectOfType<TGPlaneControl>();
            int yPlane = (int)plane.transform.eulerAngles.y;
            yPlane = yPlane < 0 ? yPlane + 360 : yPlane;
            // A target of exactly 0 counts as unset. It is seeded rounded down, for example 187.6
            // knots becomes 180 and an altitude of 2345 becomes 2300.
            iasValue = iasValue == 0 ? roundEasy(plane.IAS, 10) : iasValue;
            headingValue = headingValue == 0 ? roundEasy(yPlane, 10) : headingValue;
            altitudeValue = altitudeValue == 0 ? roundEasy(plane.altimeterAltitude, 100) : altitudeValue;
            // Climbs at +1800 when below the target altitude; otherwise, including when level with
            // it, descends at -1800.
            verticalSpeedValue = plane.altimeterAltitude < altitudeValue ? 1800 : -1800;
            
            doIAS();
            doHeading();
            doVerticalSpeed();
            doAltitude();
            InvokeRepeating("updateStatus", 0.1f, 0.1f);
        }
        else
        {
            // Zeroing on disengage makes the next engage reseed every target from the plane.
            iasValue = 0;
            headingValue = 0;
            altitudeValue = 0;
            verticalSpeedValue = 0;
            doIAS();
            doHeading();
            doVerticalSpeed();
            doAltitude();
            CancelInvoke("updateStatus");
        }

    }

    int roundEasy(float value, int ToRound)
    {
        // Truncates toward zero to a multiple of ToRound: (187.6, 10) gives 187, then 18, then
        // 180; a negative value such as -47 gives -40.
        return ((int)value / ToRound) * ToRound;
    }

    void updateStatus()
    {
        autoPilot.updateAircraftPilot(iasValue, headingValue, verticalSpeedValue, altitudeValue);
    }

    void doIAS()
    {
        iasValue = iasValue <= 0 ? 0 : iasValue;

        IAS.setNumber(iasValue);
    }

    void doHeading()
    {
        // Wraps a single step past either end, so 360 becomes 0 and -1 becomes 359, matching
        // setHeading's ±1 steps.
        headingValue = headingValue >= 360 ? 0 : headingValue;
        headingValue = headingValue < 0 ? 359 : headingValue;
        heading.setNumber(headingValue);
    }

    public void doVerticalSpeed()
    {
        // Clamps the vertical speed to the range -3000 to 3000.
        verticalSpeedValue = verticalSpeedValue < 0 ? (verticalSpeedValue <= -3000 ? -3000 : verticalSpeedValue) : (verticalSpeedValue >= 3000 ? 3000 : verticalSpeedValue);
        verticalSpeed.setNumber(verticalSpeedValue);
    }

    public void doAltitude()
    {
        altitudeValue = altitudeValue <= 0 ? 0 : altitudeValue;

        altitude.setNumber(altitudeValue);
    }

    public void setIAS(bool up)
    {
        iasValue += up ? 10 : -10;
        doIAS();
    }

    public void setHeading(bool up)
    {
        headingValue += up ? 1 : -1;
        doHeading();
    }

    public void setVerticalSpeed(bool up)
    {
        verticalSpeedValue += up ? 100 : -100;
        doVerticalSpeed();
    }

    public void setAltitude(bool up)
    {
        altitudeValue += up ? 100 : -100;
        doAltitude();
    }

}
