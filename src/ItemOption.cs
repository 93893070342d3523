/*
 * Pairs an option type with a value. Scene objects register themselves by option type in a static
 * lookup during Awake and then deactivate themselves when enabled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class ItemOption
{
    public enum OptionType
    {
        None,
        TimeScale,
        barrelScale,
        Stability,
        Zoom,
        slowScale,
        TimeScale2,
        Zoom2,
    }

    public OptionType optionType;
    public float optionValue;

}

public class ItemOptionStatic : MonoBehaviour
{
    public static Dictionary<ItemOption.OptionType, ItemOptionStatic> dict;
    public ItemOption.OptionType optionType;
    public Sprite showcaseSprite;
    public string descString;

    private void Awake()
    {
        if (StartFlag.isStart == false) return;
        if (dict == null)
        {
            dict = new Dictionary<ItemOption.OptionType, ItemOptionStatic>();
        }

        // The first object registered for a type wins, and later duplicates are ignored.
        if(dict.ContainsKey(this.optionType) == false)
        {
            dict.Add(this.optionType, this);
        }
    }

    private void OnEnable()
    {
        gameObject.SetActive(false);
    }

}
