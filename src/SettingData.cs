using UnityEngine;

// Device settings, kept in PlayerPrefs. Lives on a start-scene object; loaded in Awake.
public class SettingData : MonoBehaviour
{
    public static SettingData Instance;

    public string language;
    public string nationFlagCode;
    public float effectVolume;
    public float musicVolume;
    public float sensitive;
    // 0 = sign in to the game service at start, otherwise play with the offline profile.
    public int socialLogin;

    public DCAction<string> OnSettingChange;

    // Review prompt state (0, 1 = may ask; 2 = accepted, or asked twice); saved at once.
    public int IsReview
    {
        get { return PlayerPrefs.GetInt("IsReview", 0); }
        set { PlayerPrefs.SetInt("IsReview", value); PlayerPrefs.Save(); }
    }

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;

        language = GetLanCodeAtAppStart();
        nationFlagCode = PlayerPrefs.GetString("nationFlagCode", FlagCodeEnum.undefined.ToString());
        effectVolume = PlayerPrefs.GetFloat("effectVolume", 1f);
        musicVolume = PlayerPrefs.GetFloat("musicVolume", 1f);
        sensitive = PlayerPrefs.GetFloat("sensitive", 1f);
        socialLogin = PlayerPrefs.GetInt("socialLogin", 0);
    }

    public void SaveSetting()
    {
        PlayerPrefs.SetString("language", language);
        PlayerPrefs.SetString("nationFlagCode", nationFlagCode);
        PlayerPrefs.SetFloat("effectVolume", effectVolume);
        PlayerPrefs.SetFloat("musicVolume", musicVolume);
        PlayerPrefs.SetFloat("sensitive", sensitive);
        PlayerPrefs.SetInt("socialLogin", socialLogin);
        PlayerPrefs.Save();
    }

    // The saved language, or on first start the device language (English when not translated).
    public static string GetLanCodeAtAppStart()
    {
        string saved = PlayerPrefs.GetString("language", string.Empty);
        if (!string.IsNullOrEmpty(saved)) return saved;

        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean: return "korean";
            case SystemLanguage.Japanese: return "japanese";
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified: return "chinaSimple";
            default: return "english";
        }
    }
}
