// Stand-in for Tapjoy (TapjoyUnity): connect succeeds, a placement request succeeds and its offerwall is ready after it (unless StandInNoContent) and is dismissed when shown; the currency balance is StandInBalance.
using System;
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        // Test knob: the offerwall currency balance on the (stand-in) server.
        public static int StandInBalance;
        // Test knob: the offerwall placement has no content.
        public static bool StandInNoContent;

        public static event Action OnConnectSuccess;
        public static event Action OnConnectFailure;
        public static event Action<string, int> OnGetCurrencyBalanceResponse;
        public static event Action<string> OnGetCurrencyBalanceResponseFailure;

        public static bool IsConnected { get; private set; }

        // Test knob: back to a fresh process (not connected, balance 0, no listeners).
        public static void StandInReset()
        {
            StandInBalance = 0;
            StandInNoContent = false;
            IsConnected = false;
            OnConnectSuccess = null;
            OnConnectFailure = null;
            OnGetCurrencyBalanceResponse = null;
            OnGetCurrencyBalanceResponseFailure = null;
            TJPlacement.Reset();
        }

        public static void Connect()
        {
            IsConnected = true;
            EngineHost.Post(() => OnConnectSuccess?.Invoke());
        }

        public static void GetCurrencyBalance()
        {
            int balance = StandInBalance;
            EngineHost.Post(() => OnGetCurrencyBalanceResponse?.Invoke("currency", balance));
        }

        public static void SpendCurrency(int amount) { StandInBalance -= amount; }
    }

    public class TJPlacement
    {
        public static event Action<TJPlacement> OnRequestSuccess;
        public static event Action<TJPlacement, string> OnRequestFailure;
        public static event Action<TJPlacement> OnContentReady;
        public static event Action<TJPlacement> OnContentDismiss;

        readonly string name;
        bool ready, available;

        TJPlacement(string name) { this.name = name; }

        internal static void Reset()
        {
            OnRequestSuccess = null;
            OnRequestFailure = null;
            OnContentReady = null;
            OnContentDismiss = null;
        }

        public static TJPlacement CreatePlacement(string placementName) { return new TJPlacement(placementName); }

        public string GetName() { return name; }

        public bool IsContentReady() { return ready; }

        public bool IsContentAvailable() { return available; }

        public void RequestContent()
        {
            available = !Tapjoy.StandInNoContent;
            EngineHost.Post(() =>
            {
                OnRequestSuccess?.Invoke(this);
                ready = available;
                if (ready) OnContentReady?.Invoke(this);
            });
        }

        public void ShowContent()
        {
            ready = false;
            Debug.Log("Tapjoy offerwall shown: " + name);
            EngineHost.Post(() => OnContentDismiss?.Invoke(this));
        }
    }
}
