/*
 * Pairs a cost type with an integer amount; the Serializable attribute lets Unity save it and edit
 * it in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class DCCost
{
    public DCCostType type;
    public int amount;

    public DCCost()
    {
        type = DCCostType.bucks;
        amount = 0;
    }

    public DCCost(DCCostType cType,int amt = 0)
    {
        type = cType;
        amount = amt;
    }

    /// <summary>
    /// p is the discount fraction and the result rounds up: amount 99 with p 0.1 gives 89.1, so 90.
    /// </summary>
    public DCCost GetSaleCost(float p)
    {
        return new DCCost(type, Mathf.CeilToInt(amount * (1f - p)));
    }

    /// <summary>
    /// Gives text only for free and notAvailable; every other type returns an empty string.
    /// </summary>
    public string ToString(string prefix ="", string postfix ="")
    {
        switch (type)
        {
            case DCCostType.free: return "Free";
            case DCCostType.notAvailable: return "Not available";
        }

        return string.Empty;
    }

    public string ToString(int limitCost,string prefix = "", string postfix = "")
    {
        switch (type)
        {
            case DCCostType.free: return "Free";
            case DCCostType.notAvailable: return "Not available";
		}

        return string.Empty;
    }
}
