/*
 * Holds a cost whose amount is a double kept as a string; Amount parses it on every read and
 * stores its formatted text on every set.
 */
using System;
using UnityEngine;

[Serializable]
public class DCDoubleCost
{
    public DCCostType type;
    public string amountS ;
    public double addBase;
    public double powBase;
    public double maxAmount;

    public DCDoubleCost(DCCostType cType, double amt = 0)
    {
        type = cType;
        amountS = amt.ToString();
    }

    public double Amount
    {
        get 
        {
            double ret = 0;

            // A missing or unparsable string, including null, logs a message and yields 0.
            try { ret = Double.Parse(amountS); }
            catch { Debug.Log("string is not double type"); }

            return ret;
        }

        set 
        {
            amountS = value.ToString();
        }
    }
}
