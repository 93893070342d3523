/*
 * Holds season definitions placed as scene objects. On Awake each one registers in a shared
 * dictionary under its GameObject name, then turns itself off once enabled. MakeList must run
 * after registration. It builds name-sorted lists, one for all seasons and one per game mode,
 * which GetSeasonStatic indexes by season number. Each instance also turns a stage number into a
 * target score through an animation curve.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class SeasonStatic : MonoBehaviour {

    public static List<SeasonStatic> list;
    public static List<SeasonStatic> airgunList, shotgunList, airpistolList;
    public static Dictionary<string, SeasonStatic> dict;

    public DCGameMode gameMode;
    public GameObject playablePrefab;
    public string showcaseSpriteName;
    public string backgroundSceneName;

    public AnimationCurve targetScoreCurve;

    public int[] finalStarLimit;
    public DCCost[] finalRankReward;
    public DCCost firstGoldReward;
    public DCCost clearReward;
    public DCCost unlockCost;

    void Awake()
    {

        // Nothing is registered until StartFlag.isStart is set; for duplicate names the first one
        // registered is kept.
        if (!StartFlag.isStart) return;

        if (dict == null)
        {
            dict = new Dictionary<string, SeasonStatic>();
        }

        if (!dict.ContainsKey(gameObject.name))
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

        if (dict != null)
        {
            // Keys sort as text, not as numbers, so a name ending in "10" comes before one ending
            // in "2"; that order sets each season's index.
            list = dict.OrderBy(pair => pair.Key).Select(pair => pair.Value).ToList();

            airgunList = dict.OrderBy(pair => pair.Key).Where(pair => pair.Value.gameMode == DCGameMode.AirGun).Select(pair => pair.Value).ToList();
            shotgunList = dict.OrderBy(pair => pair.Key).Where(pair => pair.Value.gameMode == DCGameMode.ShotGun).Select(pair => pair.Value).ToList();
            airpistolList = dict.OrderBy(pair => pair.Key).Where(pair => pair.Value.gameMode == DCGameMode.AirPistol).Select(pair => pair.Value).ToList();
        }

    }

    public static SeasonStatic GetSeasonStatic(DCGameMode gameMode, int seasonNum)
    {

        switch (gameMode)
        {
            case DCGameMode.AirGun:
                // seasonNum must fall inside the list built by MakeList for that mode.
                return airgunList[seasonNum];
            case DCGameMode.ShotGun:
                return shotgunList[seasonNum];
            case DCGameMode.AirPistol:
                return airpistolList[seasonNum];
            default:
                return null;
        }

    }


    public int GetTargetScore(int stageNum)
    {

        int stageInMatch = stageNum % DCConst.matchSize;

        // Stage positions 3 and 8 onward within a match have no target score; for example stageNum
        // = matchSize + 3 returns 0.
        if (stageInMatch == 3 || stageInMatch >= 8)
        {
            return 0;
        }


        // The curve is read at the absolute stage number, not the position in the match, then
        // floored and clamped to 0..60, so 42.7 gives 42.
        return Mathf.Clamp(Mathf.FloorToInt(targetScoreCurve.Evaluate(stageNum)), 0, 60);

    }

}
