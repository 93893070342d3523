/*
 * The player's profile holds currency, progress per game mode, equipped items, attendance and play
 * time. Currency, licence and timer values sit in private fields behind properties whose setters
 * pass each new value to a listener, and the cost helpers change balances only through those
 * setters. Play time is kept as a saved sum plus the running session, and the serialization
 * callbacks fold the session into the sum. DataInit must run after SeasonStatic and ItemStatic are
 * filled, since it sizes the season lists and picks default items from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;

// The player's saved profile (DataClass.userData, file "userData").
[Serializable]
public class UserData
{
    public int version;
    public string roomName;

    /// <summary>
    /// Chooses which season list, season number and stage number the parameterless getters return.
    /// </summary>
    public DCGameMode recentGameMode;
    // Per mode (index = (int)DCGameMode): the season played last, and the stage in that season
    // (0..99: /10 the group of ten, %10 the slot in it).
    public int[] recentSeasonNum = new int[3];
    /// <summary>
    /// Both arrays have three slots indexed by (int)DCGameMode, so every mode stored here needs a
    /// value from 0 to 2.
    /// </summary>
    public int[] recentStageNum = new int[3];

    public List<SeasonData> airgunSeason = new List<SeasonData>();
    public List<SeasonData> shotgunSeason = new List<SeasonData>();
    public List<SeasonData> airpistolSeason = new List<SeasonData>();

    /// <summary>
    /// GetMedalScore and SetMedalScore send every mode other than ShotGun and AirPistol to the air
    /// gun field.
    /// </summary>
    public int MedalScoreAirGun, MedalScoreShotgun, MedalScoreAirPistol;
    public int airgunVSTotalReward, shotgunVSTotalReward, airpistolVSTotalReward;

    public List<string> equippedItemList = new List<string>();

    // OLE Automation dates; 0 = never.
    public double lastAttendanceDatePDT;
    public double lastAttendanceDate;

    int bucks, coin, maxVsReward, license;
    double lastFreeBucksTime, lastRandomBattleTime;
    double playTime;
    /// <summary>
    /// The realtime from which this session's unsaved play counts; it is reset on load and on each
    /// save.
    /// </summary>
    [NonSerialized] float sessionStart;

    [NonSerialized] public DCAction<int> OnBucksChange, OnCoinChange, OnMaxVsReward, OnLicenseChange;
    [NonSerialized] public DCAction<double> OnLastFreeBucksTimeChange, OnLastRandomBattleTimeChange;

    public int Bucks
    {
        get { return bucks; }
        // Every set notifies with the new value, even when it is unchanged.
        set { bucks = value; OnBucksChange.doAction(bucks); }
    }

    public int Coin
    {
        get { return coin; }
        set { coin = value; OnCoinChange.doAction(coin); }
    }

    // Highest unlocked versus reward tier.
    public int MaxVsReward
    {
        get { return maxVsReward; }
        set { maxVsReward = value; OnMaxVsReward.doAction(maxVsReward); }
    }

    // Licence level, from 0.
    public int License
    {
        get { return license; }
        set { license = value; OnLicenseChange.doAction(license); }
    }

    public double LastFreeBucksTime
    {
        get { return lastFreeBucksTime; }
        set { lastFreeBucksTime = value; OnLastFreeBucksTimeChange.doAction(lastFreeBucksTime); }
    }

    public double LastRandomBattleTime
    {
        get { return lastRandomBattleTime; }
        set { lastRandomBattleTime = value; OnLastRandomBattleTimeChange.doAction(lastRandomBattleTime); }
    }

    // Seconds played over all sessions; this session's time is added when the profile is saved.
    public double totalPlayTime
    {
        // Example: 100 saved seconds, a session mark at realtime 20 and a clock at 50 give 130.
        get { return playTime + Time.realtimeSinceStartup - sessionStart; }
    }

    [OnSerializing]
    void OnSerializing(StreamingContext context)
    {
        // The session is folded into playTime and the mark moves to now, so the total stays the
        // same and the next save does not count this session twice.
        playTime = totalPlayTime;
        sessionStart = Time.realtimeSinceStartup;
    }

    [OnDeserialized]
    void OnDeserialized(StreamingContext context)
    {
        // On load the mark starts at the current realtime, so time before the load is not added to
        // the saved total.
        sessionStart = Time.realtimeSinceStartup;
    }

    // Completes a new or loaded profile: one season entry per SeasonStatic season of each mode
    // (the first playable), and the first catalogue item of each kind not yet equipped.
    public void DataInit()
    {
        foreach (DCGameMode mode in new[] { DCGameMode.AirGun, DCGameMode.ShotGun, DCGameMode.AirPistol })
        {
            List<SeasonData> seasons = GetSeasonData(mode);
            int count = SeasonStatic.dict.Values.Count(s => s.gameMode == mode);
            // Starting at the saved count keeps existing entries and appends only new seasons: 2
            // saved of 4 in the catalogue adds indices 2 and 3.
            for (int i = seasons.Count; i < count; i++)
            {
                seasons.Add(new SeasonData(mode, i, i == 0));
            }
        }

        // The ordering makes the smallest key of each kind the default. Once an item is added,
        // later items of its kind find it already equipped.
        foreach (KeyValuePair<string, ItemStatic> pair in ItemStatic.dict.OrderBy(p => p.Key))
        {
            if (GetEquippedItemOf(pair.Value.itemType) == null) equippedItemList.Add(pair.Key);
        }
    }

    public void AddCost(DCCostType type, int amount)
    {
        // Any other cost type leaves both balances as they are. The amount is not checked, so a
        // negative amount lowers the balance.
        if (type == DCCostType.bucks) Bucks += amount;
        else if (type == DCCostType.coin) Coin += amount;
    }

    public void AddCost(DCCost cost)
    {
        AddCost(cost.type, cost.amount);
    }

    // False when the cost cannot be paid; nothing is taken then.
    public bool ConsumeCost(DCCost cost)
    {
        switch (cost.type)
        {
            case DCCostType.free:
                return true;
            case DCCostType.bucks:
                if (Bucks < cost.amount) return false;
                Bucks -= cost.amount;
                return true;
            case DCCostType.coin:
                if (Coin < cost.amount) return false;
                Coin -= cost.amount;
                return true;
        }
        // Free costs succeed without taking anything; any other unlisted type fails.
        return false;
    }

    public List<SeasonData> GetSeasonData()
    {
        return GetSeasonData(recentGameMode);
    }

    public List<SeasonData> GetSeasonData(DCGameMode gameMode)
    {
        switch (gameMode)
        {
            case DCGameMode.ShotGun: return shotgunSeason;
            case DCGameMode.AirPistol: return airpistolSeason;
            default: return airgunSeason;
        }
    }

    public int GetRecentSeasonNum()
    {
        return recentSeasonNum[(int)recentGameMode];
    }

    public void SetRecentSeasonNum(DCGameMode gameMode, int seasonNum)
    {
        recentSeasonNum[(int)gameMode] = seasonNum;
    }

    public int GetRecentStageNum()
    {
        return recentStageNum[(int)recentGameMode];
    }

    public void SetRecentStageNum(DCGameMode gameMode, int stageNum)
    {
        recentStageNum[(int)gameMode] = stageNum;
    }

    public int GetMedalScore(DCGameMode gameMode)
    {
        switch (gameMode)
        {
            case DCGameMode.ShotGun: return MedalScoreShotgun;
            case DCGameMode.AirPistol: return MedalScoreAirPistol;
            default: return MedalScoreAirGun;
        }
    }

    public void SetMedalScore(DCGameMode gameMode, int score)
    {
        switch (gameMode)
        {
            case DCGameMode.ShotGun: MedalScoreShotgun = score; break;
            case DCGameMode.AirPistol: MedalScoreAirPistol = score; break;
            default: MedalScoreAirGun = score; break;
        }
    }

    // Name of the equipped item of that kind, or null.
    public string GetEquippedItemOf(DCItemType itemType)
    {
        // Returns the first match in list order. An equipped id that is missing from
        // ItemStatic.dict throws a KeyNotFoundException.
        return equippedItemList.Find(id => ItemStatic.dict[id].itemType == itemType);
    }

    // Sum of that option over the equipped items.
    public float GetEquippedItemOptionOf(ItemOption.OptionType optionType)
    {
        float sum = 0f;
        foreach (string id in equippedItemList)
        {
            ItemOption option = ItemStatic.dict[id].itemOption;
            // Each item has one option, so items with a different option type add nothing, and an
            // empty list sums to 0.
            if (option.optionType == optionType) sum += option.optionValue;
        }
        return sum;
    }

    // True when the attendance day (PDT, corrected by network time) differs from the last one.
    public bool CheckLastAttendanceDate()
    {
        // A saved value of 0 converts to a day long past, so a new profile counts as a new day. A
        // clock set back gives a negative count of days, which also counts.
        return (TodayPDT() - DateTime.FromOADate(lastAttendanceDate)).Days != 0;
    }

    public void UpdateLastAttendanceDate()
    {
        lastAttendanceDate = TodayPDT().ToOADate();
    }

    static DateTime TodayPDT()
    {
        // The check and the update both use this day with the time of day dropped, so an update
        // makes the check false until the day changes.
        return (DateTime.Now - DataClass.Instance.timeDiffToPDT).Date;
    }
}
