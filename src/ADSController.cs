using UnityEngine;

public class ADSController
{

	public static int playCount = 0;
	private static int showVideoCount = 1;
    private static int showInterstitialCount = 0;
    private static int showCount = 0;

    public static bool IsVideoReady()
    {
        if (UnityAdsHandler.Instance.IsReady() || AdmobHandler.Instance.IsReady())
            return true;

        return false;
    }
 
    /// <summary>
    /// <para>0:unityAd, 1:admob</para>
    /// </summary>
    public static void ShowVideo(System.Action<bool> callback = null)
    {
        if(showVideoCount == 0 && UnityAdsHandler.Instance.IsReady())
        {
            ShowUnityAds(callback);
        }
        else if(showVideoCount == 1 && AdmobHandler.Instance.IsReady())
        {
            ShowAdmobAds(callback);
        }
        else //best ad
        {
            if (UnityAdsHandler.Instance.IsReady())
                ShowUnityAds(callback);
            else if (AdmobHandler.Instance.IsReady())
                ShowAdmobAds(callback);
            else
            {
                if (callback != null)
                    callback(false);
            }
        }
    }

    public static void PriorityShowUnity(System.Action<bool> callback = null)
    {
        if(UnityAdsHandler.Instance.IsReady())
        {
            ShowUnityAds(callback);
        }
        else if (AdmobHandler.Instance.IsReady())
        {
            ShowAdmobAds(callback);
        }
        else
        {
            if (callback != null)
                callback(false);
        }
    }

	public static void PriorityShowAdmob(System.Action<bool> callback = null)
	{
		if(AdmobHandler.Instance.IsReady())
		{
			ShowAdmobAds(callback);
		}
		else if (UnityAdsHandler.Instance.IsReady())
		{
			ShowUnityAds(callback);
		}
		else
		{
			if (callback != null)
				callback(false);
		}
	}

    static void ShowUnityAds(System.Action<bool> callback = null)
    {
        UnityAdsHandler.Instance.ShowRewardedAd((success) =>
        {
            if (callback != null)
                callback(success);
        });
        showVideoCount = 1;
    }

    static void ShowAdmobAds(System.Action<bool> callback = null)
    {
        AdmobHandler.Instance.ShowRewardVideo((success) =>
        {
            if (callback != null)
                callback(success);
        });
        showVideoCount = 0;
    }

	public static void ShowInterstitial()
    {
		#if UNITY_IOS
		AppleHandler.Instance.ShowInterstitial();
		#else
		AdmobHandler.Instance.ShowInterstitial();
		#endif
    }

    public static void EndGameShowAds()
    {
        playCount++;

        showCount++;
        if (showCount >= 3)
        {
			#if UNITY_IOS
			AppleHandler.Instance.ShowInterstitial((success) =>
                {
                    if (success == true)
                        showCount = 0;
                });
			#else
			AdmobHandler.Instance.ShowInterstitial((success) =>
                {
                    if (success == true)
                        showCount = 0;
                });
			#endif
        }
    }

    public static void RequestEndGameAds()
    {
        #if UNITY_IOS
        AppleHandler.Instance.RequestInterstitial();
        #else
        AdmobHandler.Instance.RequestInterstitial();
		AdmobHandler.Instance.RequestRewardVideo();
        #endif
    }
   
}
