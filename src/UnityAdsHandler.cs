using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsHandler : MonoBehaviour
{
    const string rewarded_video_id = "rewardedVideo";

    public static UnityAdsHandler Instance;

    public string android_game_id;
    public string ios_game_id;

    private System.Action<bool> rewardAction;

    void Awake()
    {
        if (Instance != null || StartFlag.isStart == false)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
    }

    void Start()
    {
        Initialize();
    }

   

    void Initialize()
    {
        #if UNITY_IOS
        if (string.IsNullOrEmpty(ios_game_id))
        {
            Debug.Log("No Admob ID!");
            return;
        }

        Advertisement.Initialize(ios_game_id);
        #else
        if (string.IsNullOrEmpty(android_game_id))
        {
            Debug.Log("No UnityAds ID!");
            return;
        }

        Advertisement.Initialize(android_game_id);
        #endif
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowRewardedAd(System.Action<bool> handler = null)
    {
        rewardAction = handler;
        #if UNITY_ADS
        if (Advertisement.IsReady(rewarded_video_id))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(rewarded_video_id, options);
        }
        else
        {
            Debug.Log("UnityVideo is not ready yet");
            if (rewardAction != null)
                rewardAction(false);
        }
        #endif
    }
	#if UNITY_ADS
    public bool IsReady()
    {
        return Advertisement.IsReady(rewarded_video_id);
    }
	#endif

    private void HandleShowResult(ShowResult result)
    {
        bool success = false;
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                success = true;
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                success = false;
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                success = false;
                break;
        }

        if (rewardAction != null)
            rewardAction(success);
    }
}
