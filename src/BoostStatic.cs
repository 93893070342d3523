/*
 * Registers each boost definition object in a shared dictionary keyed by its GameObject name on
 * Awake, then deactivates itself on enable, so these objects serve only as data. MakeList builds a
 * name-sorted list from that dictionary and is useful only after the Awake calls have run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BoostStatic : MonoBehaviour
{
    public static Dictionary<string, BoostStatic> dict = null;
    public static List<BoostStatic> list = null;

    [System.NonSerialized]
    public string itemId;
    public Sprite boostIcon;
    public string boostDescString;
    public bool isPercentage;
    public int[] boostValue;
    public DCCost[] boostCost;

    public void Awake()
    {
        if(!StartFlag.isStart)
        {
            return;
        }

        itemId = gameObject.name;

        if(dict == null)
        {
            dict = new Dictionary<string, BoostStatic>();
        }

        // With duplicate names, the first registered object is kept and later ones are ignored.
        if(!dict.ContainsKey(gameObject.name))
        {
            dict.Add(gameObject.name, this);
        }
    }        

    void OnEnable()
    {
        gameObject.SetActive(false);
    }

    public static void MakeList()
    {
        if(dict != null)
        {
            list = dict.OrderBy(kp => kp.Key)
                       .Select(kp => kp.Value)
                       .ToList<BoostStatic>();        
        }
    }
}
