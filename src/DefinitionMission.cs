/*
 * Holds one mission entry filled through SetValue, including a list of objective types and a
 * matching list of quantities.
 */
using UnityEngine;
using System.Collections.Generic;

public class DefinitionMission : ObjectDefinition {

    public string name;
    public string displayName;
    public int menuOrder;
    public bool owned;
    public List<MissionType> missionTypes;
    public List<int> missionQuantity;

    /// <summary>
    /// Data refers to these numeric values, and there is no member with value 8.
    /// </summary>
    public enum MissionType
    {
        Loop = 1,
        InvertedLoop = 2,
        BarrelRoll = 3,
        Roll = 4,
        HalfCuban = 5,
        CubanEight = 6,
        Immelmann = 7,
        LandAircraft = 9,
        PassBehindPole = 10,
        Ring = 11,
        Balloon = 12,
        Square = 13
    }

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
        else if (parameterName.StartsWith("objective") && parameterName.EndsWith("type"))
        {
            // "objective_2_type" becomes index 2. Insert needs an index no larger than the current
            // count, so objectives must arrive from 0 upward; "objective_1_type" arriving into an
            // empty list throws.
            int number = int.Parse(parameterName.Replace("objective_", string.Empty).Replace("_type", string.Empty));

            if (missionTypes == null)
            {
                missionTypes = new List<MissionType>();
            }
            // Enum.Parse accepts either the member name or its numeric value as text.
            missionTypes.Insert(number, (MissionType)System.Enum.Parse(typeof(MissionType), value));
        }
        else if (parameterName.StartsWith("objective") && parameterName.EndsWith("qtd"))
        {
            // Quantities use the same index rule as types, so each quantity lines up with its
            // objective.
            int number = int.Parse(parameterName.Replace("objective_", string.Empty).Replace("_qtd", string.Empty));
            if (missionQuantity == null)
            {
                missionQuantity = new List<int>();
            }
            missionQuantity.Insert(number, int.Parse(value));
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
