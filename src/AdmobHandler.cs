using UnityEngine;
using System.Collections;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdmobHandler : MonoBehaviour
{
    public static AdmobHandler Instance;

    private BannerView bannerView;
    private BannerView bannerRectangleView;
    private InterstitialAd interstitial;
    private InterstitialAd interstitialGift;
    private RewardBasedVideoAd rewardVideo;
    bool rewardSuccess = false;

    public bool isInterstitialOpen = false;
    private bool loadingInter = false;
    private bool loadingInterGift = false;
    private bool loadingReward = false;

    private System.Action<bool> rewardAction;

    private NativeExpressAdView nativeExpressAdView;

    void Awake()
    {
        if (Instance != null || StartFlag.isStart == false)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        InitAdmob();
    }

    void InitAdmob()
    {
        #if UNITY_IOS
        string appId = "YOUR_IOS_ADMOB_APP_ID";
        #else
        string appId = "YOUR_ANDROID_ADMOB_APP_ID";
        #endif

        MobileAds.Initialize(appId);
    }

    public void PreloadingBanner()
    {
        StartCoroutine(SequenceAd());
    }

    IEnumerator SequenceAd()
    {
        yield return new WaitForSeconds(0.3f);
        RequestBanner();

        yield return new WaitForSeconds(0.3f);
        RequestRectangleBanner();

        yield return new WaitForSeconds(0.3f);
        RequestRewardVideo();
    }

    void OnEnable()
    {
        RewardBasedVideoAd.Instance.OnAdLoaded += HandleRewardBasedVideoLoaded;
        RewardBasedVideoAd.Instance.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        RewardBasedVideoAd.Instance.OnAdOpening += HandleRewardBasedVideoOpened;
        RewardBasedVideoAd.Instance.OnAdStarted += HandleRewardBasedVideoStarted;
        RewardBasedVideoAd.Instance.OnAdRewarded += HandleRewardBasedVideoRewarded;
        RewardBasedVideoAd.Instance.OnAdClosed += HandleRewardBasedVideoClosed;
        RewardBasedVideoAd.Instance.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    void OnDisable()
    {
        RewardBasedVideoAd.Instance.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        RewardBasedVideoAd.Instance.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        RewardBasedVideoAd.Instance.OnAdOpening -= HandleRewardBasedVideoOpened;
        RewardBasedVideoAd.Instance.OnAdStarted -= HandleRewardBasedVideoStarted;
        RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        RewardBasedVideoAd.Instance.OnAdClosed -= HandleRewardBasedVideoClosed;
        RewardBasedVideoAd.Instance.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
    }

    // Update is called once per frame
    void Update()
    {

    }
    // Returns an ad request.
    public AdRequest CreateAdRequest()
    {
        AdRequest.Builder requestBuilder = new AdRequest.Builder();
        return requestBuilder.Build();
    }

    public void RequestBanner(bool isShow = false)
    {
        #if UNITY_IOS
        string adUnitId = "YOUR_IOS_BANNER_AD_UNIT_ID";
        #else
        string adUnitId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
        #endif

        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        bannerView.LoadAd(CreateAdRequest());
        if (!isShow)
        {
            bannerView.Hide();
        }
    }

    public void RequestRectangleBanner()
    {
        #if UNITY_IOS
		string adUnitId = "YOUR_IOS_RECTANGLE_AD_UNIT_ID";
        #else
		string adUnitId = "unexpected_platform";
        #endif

        bannerRectangleView = new BannerView(adUnitId, AdSize.MediumRectangle, AdPosition.Center);
        bannerRectangleView.LoadAd(CreateAdRequest());
        bannerRectangleView.Hide();
    }

    // Destroy the BannerView
    public void DestroyBanner()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
            bannerView = null;
        }
    }
    // Show the BannerView
    public void ShowBanner()
    {
        if (bannerView == null)
            RequestBanner(true);
        else
            bannerView.Show();
    }
    // Hide the BannerView
    public void HideBanner()
    {
        if (bannerView != null)
            bannerView.Hide();
    }

    public void ShowBannerRectangle()
    {
        if (bannerRectangleView == null)
            RequestRectangleBanner();
        else
            bannerRectangleView.Show();
    }

    public void HideBannerRectangle()
    {
        if (bannerRectangleView != null)
            bannerRectangleView.Hide();
    }

    // Requests InterstitialAD ...
    public void RequestInterstitial()
    {
		if (interstitial != null && interstitial.IsLoaded())
			return;
		if (loadingInter == true)
			return;


        #if UNITY_IOS
        string adUnitId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
        #else
        string adUnitId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
        #endif

        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        interstitial.LoadAd(CreateAdRequest());
        loadingInter = true;
	}

    // Requests InterstitialAD for Gift ...
    public void RequestInterstitialGift()
    {
		if (interstitialGift != null && interstitialGift.IsLoaded())
			return;
		if (loadingInterGift == true)
			return;

        #if UNITY_IOS
		string adUnitId = "unexpected_platform";
        #else
		string adUnitId = "unexpected_platform";
        #endif

        interstitialGift = new InterstitialAd(adUnitId);
        interstitialGift.OnAdLoaded += HandleInterstitialGiftLoaded;
        interstitialGift.OnAdFailedToLoad += HandleInterstitialGiftFailedToLoad;
        interstitialGift.OnAdOpening += HandleInterstitialOpened;
        interstitialGift.OnAdClosed += HandleInterstitialClosed;
        interstitialGift.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        interstitialGift.LoadAd(CreateAdRequest());
        loadingInterGift = true;
    }

    public bool IsReady()
    {
        return rewardVideo != null && rewardVideo.IsLoaded();
    }

    // Requests RewardedAd ..
    public void RequestRewardVideo()
    {
        if (rewardVideo != null && rewardVideo.IsLoaded())
            return;
        if (loadingReward == true)
            return;


        #if UNITY_IOS
        string adUnitId = "YOUR_IOS_REWARDED_AD_UNIT_ID";
        #else
		string adUnitId = "YOUR_ANDROID_REWARDED_AD_UNIT_ID";
		#endif

        rewardVideo = RewardBasedVideoAd.Instance;
		AdRequest.Builder requestBuilder = new AdRequest.Builder();

		AdRequest request = requestBuilder.Build();
		rewardVideo.LoadAd(request,
			adUnitId);
        loadingReward = true;
    }

    // Callback
    public void ShowRewardVideo(System.Action<bool> handler = null)
    {
        rewardAction = handler;
        Debug.Log("rewardVideo.IsLoad : " + rewardVideo.IsLoaded());
        if (rewardVideo.IsLoaded())
        {
            rewardSuccess = false;
            rewardVideo.Show();
        }
        else
        {
            if (rewardAction != null)
                rewardAction(false);
        }
    }

    public void ShowInterstitial(System.Action<bool> callback = null)
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();

            if (callback != null)
                callback(true);
        }
        else
        {
            if (callback != null)
                callback(false);
        }
    }

    public void ShowInterstitialGift()
    {
        if (interstitialGift != null && interstitialGift.IsLoaded())
        {
            interstitialGift.Show();
        }
        else
        {
            Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg",null,"UIAnchorOver").GetComponent<Dialogue>();
            dlg.Init(string.Empty, null, Localization.Get("noAds"), Localization.Get("ok"), null,null,false,"pop_confirm","cancle");

            print("Interstitial is not ready yet");
        }
    }

    public bool CheckInterstitialGift()
    {
        return interstitialGift != null && interstitialGift.IsLoaded();
    }

    // when interstialAD loaded
    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        print("HandleInterstitialLoaded event received");
        loadingInter = false;
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
        loadingInter = false;
    }

    // when interstialAD loaded
    public void HandleInterstitialGiftLoaded(object sender, System.EventArgs args)
    {
        print("HandleInterstitialLoaded event received");
        loadingInterGift = false;
    }

    public void HandleInterstitialGiftFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
        loadingInterGift = false;
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        print("HandleInterstitialOpened event received");
        isInterstitialOpen = true;
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        print("HandleInterstitialClosed event received");
        isInterstitialOpen = false;
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    // When load video ..
    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
        loadingReward = false;
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
        loadingReward = false;
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        print("---------------> VideoStarted event received");

        rewardVideo = null;
        rewardSuccess = false;
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");

        RequestRewardVideo();

        Debug.Log("video rewardSuccess1:" + rewardSuccess);
        if (rewardAction != null)
            rewardAction(rewardSuccess);
    }

    IEnumerator CheckRewardSuccess()
    {
        yield return new WaitForSeconds(0.5f);

        Debug.Log("video rewardSuccess2:" + rewardSuccess);
        if (rewardAction != null)
            rewardAction(rewardSuccess);
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print("-------------> VideoRewarded event received for " + amount.ToString() + " - " + type);

        rewardSuccess = true;
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }

    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

	#region NativeExpressAdView functions
	public void RequestNativeExpressAdView()
	{
        #if UNITY_IOS
        string adUnitId = "ca-app-pub-3940256099942544/2934735716";
        #else

		string adUnitId = "YOUR_ANDROID_NATIVE_EXPRESS_AD_UNIT_ID";
		#endif

        // And then Load NativeExpress
        // Create a 360x320 native express ad at the top of the screen.
        nativeExpressAdView = new NativeExpressAdView(adUnitId, new AdSize(360, 320), AdPosition.Top);
        nativeExpressAdView.LoadAd(new AdRequest.Builder().Build());
        nativeExpressAdView.OnAdLoaded += HandleOnAdLoaded;
        nativeExpressAdView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        nativeExpressAdView.OnAdOpening += HandleOnAdOpened;
        nativeExpressAdView.OnAdClosed += HandleOnAdClosed;
        nativeExpressAdView.OnAdLeavingApplication += HandleOnAdLeavingApplication;
    }

    public void NativeAdViewShow()
    {
        nativeExpressAdView.Show();
    }

    public void NativeAdViewHide()
    {
        nativeExpressAdView.Hide();
    }

    public void NativeAdViewDestroy()
    {
        nativeExpressAdView.Destroy();
    }

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        print("Ad loaded");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("Ad failed to load: " + args.Message);
    }

    public void HandleOnAdOpened(object sender, System.EventArgs args)
    {
        print("Ad Opened");
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        print("Ad Closed");
    }

    public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
    {
        print("Ad Leaving Application");
    }

    #endregion NativeExpressAdView functions
}
