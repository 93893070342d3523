/*
 * Exposes sound, music and control settings through a component that makes itself Instance in
 * Awake; a later Awake replaces an earlier one.
 */
using UnityEngine;
using System;

[Serializable]
public class DCSettingData
{
    public bool enableSound;
    public bool enableMusic;
    public float soundVolume;
    public float musicVolume;
    public DCControlType controlType;
}

public class DCSetting : MonoBehaviour
{
    public DCSettingData data;

    public static DCSetting Instance;
    void Awake()
    {
        Instance = this;
    }
}
