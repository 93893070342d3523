/*
 * Holds one stage mission: a type plus one or two integer values, serializable with its stage, and
 * turned into display text by filling a localized format whose key is "mission" plus the enum
 * name, e.g. "missionBullseye".
 */
using UnityEngine;

[System.Serializable]
public class MissionData {

    public MissionType missionType;
    public int missionValue;
    public int missionValue2;

    public MissionData(MissionType type, int missionValue, int missionValue2 = 0) {

        missionType = type;
        this.missionValue = missionValue;
        this.missionValue2 = missionValue2;

    }

    public string GetMissionString() {

        // SpecScore fills the format with missionValue2, not missionValue.
        if (missionType == MissionType.SpecScore) {
            return string.Format(Localization.Get("mission" + missionType.ToString()), missionValue2);
        }

        return string.Format(Localization.Get("mission" + missionType.ToString()), missionValue);

    }

    public enum MissionType {
        Bullseye = 0,
        SpecScore = 1,
        TargetScore = 2,
        ContinueShot = 10,
        PerfectDouble = 11,
        PerfectHit = 12,
    }

}
