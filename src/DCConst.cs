/*
 * Collects shared compile-time constants read by the rest of the game: resource path and
 * file-extension strings, timing values, reward amounts, limits and contact strings. Being const,
 * each value is copied into calling code when that code compiles, so code built against an old
 * value keeps it until rebuilt.
 */
using UnityEngine;

public class DCConst
{
    /// <summary>
    /// Ends with a slash so a file name can be appended directly.
    /// </summary>
    public const string resourceFileDataPath = "data/";

    public const string encryptKey1 = "REPLACE1";
    public const string encryptKey2 = "REPLACE2";
    /// <summary>
    /// Unity imports files with this extension as a TextAsset whose bytes can be read raw.
    /// </summary>
    public const string fileExtString = ".bytes";

    public const int resourceLifeCount = 2;

    public const int dataVer = 0;
    public const int maxAttendance = 7;
    public const float ratePopTime = 300;
    public const float soundDisableTime = 0.5f;
    public const float loadingTime = 0.5f;
    public const float defaultAirgunTime = 5f;
    public const float defaultAirPistolView = 3.5f;


    /// <summary>
    /// my emial address.
    /// </summary>
    public const string email = "-";
    public const string emailSubject = "-";
    public const string emailBody = "contents : ";

    public const int rewardTime = 3;
    public const string reviewURL =  "https://play.google.com/store/apps/details?id=com.example.app"; // app id
    public const float vsBattleIntervalSec = 7;
    public const float airTargetSize = 1.5f;

    public const int randomBattleIntervalMin = 10;
    public const int freeAdBucksIntervalMin = 2;
    public const int freeAdBucksReward = 5;

    public const int interstitialInterval = 3;

    public const float airRiflePerfectShot = 10.5f;
    public const int matchSize = 10;
    public const int rewardForQualifyPass = 50;
    public const int finalStageLimitStar = 10;

    public const int bonusGameDefaultHeart = 3;

    public const float bonusFullTime = 30;

    public const int maxStageInSeason = 100;

    public const int attendanceGiftBucks = 10;
    public const int itemAdFreeUseCount = 1;
}
