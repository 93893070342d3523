/*
 * Holds inspector-set game data in one shared instance: character prefabs and button colors for
 * each of three shooting modes, reward and cost tables, medal scores and localized data. Awake
 * keeps the first instance in the static field and destroys the GameObject of any later copy, so
 * other scripts read these values through AppData.Instance. The per-mode getters map a DCGameMode
 * to its matching field with a switch, returning gray or null for any other mode.
 */
using UnityEngine;

public class AppData : MonoBehaviour
{
    public static AppData Instance;

    [Header("Char")]
    public GameObject charAirgun;
    public GameObject char1stAirgun;
    public GameObject charShotgun;
    public GameObject char1stShotgun;
    public GameObject charAirpistol;
    public GameObject char1stAirpistol;

    [Header("SeasonBtnColor")]
    public Color airgunSeasonBtnColor;
    public Color airgunStageBtnColor;
    public Color shotgunSeasonBtnColor;
    public Color shotgunStageBtnColor;
    public Color airpistolSeasonBtnColor;
    public Color airpistolStageBtnColor;

    [Header("TargetObj")]
    public GameObject targetAirgun;

    [Header("CamControl")]
    public GameObject camControlPrefab;
    public DCCost[] finalRankReward;
    public DCCost firstGoldReward;
    public DCCost[] matchRewardCost;
    public DCCost randomBattleMatchReward;
    public DCCost randomBattleCost;
    public DCCost[] vsRewardUnlockCost;
    public int[] medalScore;

    [Header("Local")]
    public LocalData[] localData;

    /// <summary>
    /// Linear scan with exact string comparison; returns the first entry whose localCode matches,
    /// or null when the array is unset or nothing matches.
    /// </summary>
    public LocalData GetLocalData(string localCode)
    {
        if (localData == null)
        {
            return null;
        }

        for (int i = 0; i < localData.Length; i++)
        {
            if (localData[i].localCode == localCode)
            {
                return localData[i];
            }
        }

        return null;
    }

    void Awake()
    {
        // A later copy removes its whole GameObject, not only this component, leaving the first
        // instance in place.
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    public int GetRewardForBonusStage(int tryCount)
    {
        // The first try (tryCount 1, or 0 and below) pays 10; try 2 and every later try pay 5.
        if (tryCount <= 1)
        {
            return 10;
        }
        else
        {
            return 5;
        }
    }

    public Color GetSeasonBtnColor(DCGameMode gameMode)
    {
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                return airgunSeasonBtnColor;
            case DCGameMode.ShotGun:
                return shotgunSeasonBtnColor;
            case DCGameMode.AirPistol:
                return airpistolSeasonBtnColor;
        }
        // Reached by any mode not listed above.
        return Color.gray;
    }

    public Color GetStageBtnColor(DCGameMode gameMode)
    {
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                return airgunStageBtnColor;
            case DCGameMode.ShotGun:
                return shotgunStageBtnColor;
            case DCGameMode.AirPistol:
                return airpistolStageBtnColor;
        }
        return Color.gray;
    }

    public GameObject GetCharObj(DCGameMode gameMode)
    {
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                return charAirgun;
            case DCGameMode.ShotGun:
                return charShotgun;
            case DCGameMode.AirPistol:
                return charAirpistol;
        }
        // Null for other modes, so callers need a check before using the prefab.
        return null;
    }

    public GameObject GetChar1stObj(DCGameMode gameMode)
    {
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                return char1stAirgun;
            case DCGameMode.ShotGun:
                return char1stShotgun;
            case DCGameMode.AirPistol:
                return char1stAirpistol;
        }
        return null;
    }
}
