/*
 * Opens a Tapjoy offerwall placement and credits the player's earned Tapjoy currency to the game's
 * bucks. GotoTapjoy shows a loading object, then either requests placement content straight away
 * or connects first. The isConnected flag marks a connect started there, so HandleConnectSuccess
 * goes on to request the content. A request success or content-ready event shows the content and
 * watches for its dismissal. Dismissal asks for the currency balance, and the balance handler
 * credits it, spends it on Tapjoy and closes the loading object; the failure handlers close that
 * object too.
 */
using UnityEngine;
using TapjoyUnity;

public class TapjoyHandler : MonoBehaviour
{
    public static TapjoyHandler Instance;

    /// <summary>
    /// Set true only just before a Tapjoy.Connect started by GotoTapjoy. The connect handlers check
    /// and clear it, so a connect success from anywhere else requests no content.
    /// </summary>
    public bool isConnected = false;

    public string placementName = "Offerwall_unit";
    

    void Awake()
    {
        // Only the first handler is kept, and only once StartFlag.isStart is set. Duplicates
        // destroy themselves before subscribing, so the static events get a single subscriber.
        if (Instance != null || StartFlag.isStart == false)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;

		Tapjoy.OnConnectSuccess += HandleConnectSuccess;
		Tapjoy.OnConnectFailure += HandleConnectFailure;

		TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
		TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
		TJPlacement.OnContentReady += HandlePlacementContentReady;
    }

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
        
    }

    void OnDestroy()
    {
        // The events are static: a destroyed handler leaves them, so none runs on after it.
		Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
		Tapjoy.OnConnectFailure -= HandleConnectFailure;
		TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
		TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
		TJPlacement.OnContentReady -= HandlePlacementContentReady;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GotoTapjoy()
    {
		GameObjectProvider.Instance.StartupObject("loading");

		if (Tapjoy.IsConnected)
		{
            TJPlacement placement = TJPlacement.CreatePlacement(placementName);
            placement.RequestContent();
		}
        else 
        {
            // Must be set before Connect, because HandleConnectSuccess reads it to decide whether
            // to request the placement.
            isConnected = true;
			Tapjoy.Connect();
		}
        
    }

    public void HandleConnectSuccess()
    {
        Debug.Log("C#: Handle Connect Success");

        if (isConnected)
        {
            isConnected = false;
            // request content
            TJPlacement placement = TJPlacement.CreatePlacement(placementName);
            placement.RequestContent();
        }
    }

    public void HandleConnectFailure()
    {
        Debug.Log("C#: Handle Connect Failure");
        // Only a connect started by GotoTapjoy has a loading object to close.
        if (isConnected == true)
        {
            GameObjectProvider.Instance.QuitObject("loading");
            isConnected = false;
        }
    }

	public void HandlePlacementRequestSuccess(TJPlacement placement)
	{
        Debug.Log("HandlePlacementRequestSuccess:" + placement.IsContentReady());
        // content is ready and showing content
		if (placement.IsContentReady())
		{
            // Subscribed just before showing and removed again in HandlePlacementContentDismiss,
            // so each shown content is handled on dismissal once.
            TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;

			placement.ShowContent();
		}
		else
		{
			Debug.Log("C#: No content available for " + placement.GetName());
			// Content that is available opens through HandlePlacementContentReady; with none, the
			// loading screen is closed here.
			if (!placement.IsContentAvailable()) GameObjectProvider.Instance.QuitObject("loading");
		}
	}

    public void HandlePlacementRequestFailure(TJPlacement placement, string error)
    {
        Debug.Log("C#: HandlePlacementRequestFailure");
        // request failed with error message
		Debug.Log("C#: Request for " + placement.GetName() + " has failed because: " + error);
        GameObjectProvider.Instance.QuitObject("loading");
    }

	public void HandlePlacementContentReady(TJPlacement placement)
	{
		Debug.Log("HandlePlacementContentReady:" + placement.IsContentReady());
		TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
		placement.ShowContent();
	}

	public void HandlePlacementContentDismiss(TJPlacement placement)
    {
        Debug.Log("C#: HandlePlacementContentDismiss");
        TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
        
		// These handlers are subscribed for this one query only; either response removes both, so
		// a later balance event is not handled here.
		Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
		Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;

		Tapjoy.GetCurrencyBalance();
    }

    public void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
    {
        Debug.Log("C#: HandleGetCurrencyBalanceResponse: currencyName: " + currencyName + ", balance: " + balance);
        Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
        Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;

        // A balance of zero or less credits nothing, but the loading object is still closed below.
        if (balance > 0)
        {
			DataClass.Instance.userData.Bucks += balance;
            ToasterMessage.Instance.SetSimpleMessage(string.Format("{0} + {1}", Localization.Get("bucks"), balance));
            // The credited amount is spent on Tapjoy. With a balance of 50, bucks rise by 50, the
            // toast shows "+ 50", and 50 is spent, so a later query does not credit it again.
            Tapjoy.SpendCurrency(balance);
        }
        GameObjectProvider.Instance.QuitObject("loading");
    }

    public void HandleGetCurrencyBalanceResponseFailure(string error)
    {
        Debug.Log("C#: HandleGetCurrencyBalanceResponseFailure: " + error);
        Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
        Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;
        GameObjectProvider.Instance.QuitObject("loading");
    }
}
