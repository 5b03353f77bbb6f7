/*
 * Holds one airplane-group entry filled through SetValue. Here price is parsed as a float with the
 * invariant culture, and "owned" is true only for "true" in any case. Unknown names throw.
 */
using UnityEngine;

public class DefinitionAirplaneGroup : ObjectDefinition
{

    public string name;
    public string displayName;
    public int menuOrder;
    public float price;
    public bool owned;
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
            price = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (parameterName == "owned")
        {
            owned = value.ToLower().Trim() == "true";
        }
        else
        {
            throw new System.Exception("Variable name : " + parameterName + " not expected.");
        }
    }
}
