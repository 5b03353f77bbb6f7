/*
 * Holds one airplane entry that is filled field by field through SetValue from name and value
 * strings. Any unknown parameter name throws.
 */
using UnityEngine;

public class DefinitionAirplane : ObjectDefinition
{

    public string name;
    public string displayName;
    public int menuOrder;
    public string price;
    public bool owned;
    public bool downloaded;
    public float flyingAltitude;
    public AircraftBuilder.AircraftPadrao airplaneType;
    public float climbRate;
    public float distanceToTakeoff;
    public float turnRadius;
    /// <summary>
    /// Float fields are parsed with the invariant culture, so "1.5" reads the same on every device
    /// locale. Integer fields use the default parse.
    /// </summary>
    public override void SetValue(string parameterName, string value)
    {
        if (parameterName == "name")
        {
            name = value;
        }
        else if (parameterName == "displayName")
        {
            displayName = value;
        }
        else if (parameterName == "menuOrder")
        {
            menuOrder = int.Parse(value);
        }
        else if (parameterName == "price")
        {
            price = value;
        }
        else if (parameterName == "owned")
        {
            // True only for "true" in any case with surrounding spaces ignored. Any other text
            // gives false.
            owned = value.ToLower().Trim() == "true";
        }
        else if (parameterName == "distanceToTakeoff")
        {
            distanceToTakeoff = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (parameterName == "turnRadius")
        {
            turnRadius = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (parameterName == "flyingAltitude")
        {
            flyingAltitude = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (parameterName == "airplaneType")
        {
            // The type comes from its integer value, not its name.
            airplaneType = (AircraftBuilder.AircraftPadrao)int.Parse(value);
        }
        else if (parameterName == "downloaded")
        {
            downloaded = value.ToLower().Trim() == "true";
        }
        else
        {
            throw new System.Exception("Variable name : " + parameterName + " not expected.");
        }
    }
}
