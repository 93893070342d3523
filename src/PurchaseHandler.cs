using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Single store listener for the app. The store references are static, so a later instance skips
/// initialization in Start and reuses them.
/// </summary>
public class PurchaseHandler : MonoBehaviour, IStoreListener {

    public static PurchaseHandler Instance;

    // Unity IAP Objects
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Needs at least six slots; OnInitialized fills index i with the localized price of the
    /// product BuyItem sells for id i.
    /// </summary>
    public string[] price;

    // Define Product ID values - must match Product ID pre-defined in Unity definitions and in Store console
    public static string kProductIDGold1 = "bucksConsumable1";
    public static string kProductIDGold2 = "bucksConsumable2";
    public static string kProductIDGold3 = "bucksConsumable3";
    public static string kProductIDGold4 = "bucksConsumable4";
    public static string kProductIDGold5 = "bucksConsumable5";
    public static string kProductIDGold6 = "bucksConsumable6";

    // General product identifier for the consumable item.
    // Must be the store-specific ids, which must include
    // an entry for each store this product is to be deployed on.
    private static string kProductNameGooglePlayGold1 = "kr.co.lanvomex.shootingchamp.bucks01";
    private static string kProductNameGooglePlayGold2 = "kr.co.lanvomex.shootingchamp.bucks02";
    private static string kProductNameGooglePlayGold3 = "kr.co.lanvomex.shootingchamp.bucks03";
    private static string kProductNameGooglePlayGold4 = "kr.co.lanvomex.shootingchamp.bucks04";
    private static string kProductNameGooglePlayGold5 = "kr.co.lanvomex.shootingchamp.bucks05";
    private static string kProductNameGooglePlayGold6 = "kr.co.lanvomex.shootingchamp.bucks06";

    /// <summary>
    /// One handler slot: every BuyItem call replaces it, so results of an earlier purchase still in
    /// flight go to the newest handler. Null is allowed and skips all reporting.
    /// </summary>
    private System.Action<string, bool> purchaseAction;

    void Awake() {

        // Keeps one listener; a duplicate, or any instance created while StartFlag.isStart is
        // false, is destroyed before Start can initialize purchasing.
        if (PurchaseHandler.Instance != null || !StartFlag.isStart) {

            Destroy(gameObject);
            return;

        } else {

            Instance = this;
        }
    }

    // Use this for initialization
    void Start() {

        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null) {

            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Does nothing once both store references are set; otherwise registers six consumables and
    /// starts asynchronous initialization.
    /// </summary>
    public void InitializePurchasing() {

        // If we have already connected to Purchasing ...
        if (IsInitialized()) {

            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(kProductIDGold1, ProductType.Consumable, new IDs{
            {kProductNameGooglePlayGold1, "AppleAppStore"},
            {kProductNameGooglePlayGold1, "GooglePlay"},
        });
        builder.AddProduct(kProductIDGold2, ProductType.Consumable, new IDs{
            {kProductNameGooglePlayGold2, "AppleAppStore"},
            {kProductNameGooglePlayGold2, "GooglePlay"},
        });
        builder.AddProduct(kProductIDGold3, ProductType.Consumable, new IDs{
            {kProductNameGooglePlayGold3, "AppleAppStore"},
            {kProductNameGooglePlayGold3, "GooglePlay"},
        });
        builder.AddProduct(kProductIDGold4, ProductType.Consumable, new IDs{
            {kProductNameGooglePlayGold4, "AppleAppStore"},
            {kProductNameGooglePlayGold4, "GooglePlay"},
        });
        builder.AddProduct(kProductIDGold5, ProductType.Consumable, new IDs{
            {kProductNameGooglePlayGold5, "AppleAppStore"},
            {kProductNameGooglePlayGold5, "GooglePlay"},
        });
        builder.AddProduct(kProductIDGold6, ProductType.Consumable, new IDs{
            {kProductNameGooglePlayGold6, "AppleAppStore"},
            {kProductNameGooglePlayGold6, "GooglePlay"},
        });

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized() {

        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Ids outside 0 to 5 report ("No item", false) at once. Valid ids report later from
    /// ProcessPurchase or OnPurchaseFailed, or at once if the store is not ready.
    /// </summary>
    public void BuyItem(int id, System.Action<string, bool> handler = null) {

        purchaseAction = handler;
        bool isExist = false;
        switch (id) {
            case 0: isExist = true; BuyProductID(kProductIDGold1); break;
            case 1: isExist = true; BuyProductID(kProductIDGold2); break;
            case 2: isExist = true; BuyProductID(kProductIDGold3); break;
            case 3: isExist = true; BuyProductID(kProductIDGold4); break;
            case 4: isExist = true; BuyProductID(kProductIDGold5); break;
            case 5: isExist = true; BuyProductID(kProductIDGold6); break;
        }

        if (!isExist)
            if (purchaseAction != null) purchaseAction("No item", false);
    }

    /// <summary>
    /// Both failure paths report synchronously, with a message in place of a product id.
    /// </summary>
    void BuyProductID(string productId) {

        // If Purchasing has been initialized ...
        if (IsInitialized()) {

            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase) {
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);

            } else {

                // ... report the product look-up failure situation  
                if (purchaseAction != null) purchaseAction("FAIL. Not purchasing product", false);
            }
        }
        // Otherwise ...
        else {

            // ... report the fact Purchasing has not succeeded initializing yet.
            if (purchaseAction != null) purchaseAction("FAIL. Not initialized", false);
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases() {

        // If Purchasing has not yet been set up ...
        if (!IsInitialized()) {

            // ... stop restoring.
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
            });
        }
    }

    //
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;


        foreach (var item in controller.products.all) {
        }


        // Index i matches BuyItem id i.
        price[0] = controller.products.WithID(kProductIDGold1).metadata.localizedPriceString;
        price[1] = controller.products.WithID(kProductIDGold2).metadata.localizedPriceString;
        price[2] = controller.products.WithID(kProductIDGold3).metadata.localizedPriceString;
        price[3] = controller.products.WithID(kProductIDGold4).metadata.localizedPriceString;
        price[4] = controller.products.WithID(kProductIDGold5).metadata.localizedPriceString;
        price[5] = controller.products.WithID(kProductIDGold6).metadata.localizedPriceString;
    }

    /// <summary>
    /// The references stay null, so IsInitialized stays false and every BuyItem call reports "FAIL.
    /// Not initialized".
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error) {
        // Purchasing set-up has not succeeded.
    }

    /// <summary>
    /// Known ids report (id, true), unknown ids (id, false). Returning Complete tells the store the
    /// purchase is consumed and will not be delivered again, so the handler must grant it before
    /// this returns.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {

        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDGold1, StringComparison.Ordinal)) {

            if (purchaseAction != null)
                purchaseAction(args.purchasedProduct.definition.id, true);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDGold2, StringComparison.Ordinal)) {

            if (purchaseAction != null)
                purchaseAction(args.purchasedProduct.definition.id, true);

        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDGold3, StringComparison.Ordinal)) {
            if (purchaseAction != null)
                purchaseAction(args.purchasedProduct.definition.id, true);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDGold4, StringComparison.Ordinal)) {
            if (purchaseAction != null)
                purchaseAction(args.purchasedProduct.definition.id, true);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDGold5, StringComparison.Ordinal)) {
            if (purchaseAction != null)
                purchaseAction(args.purchasedProduct.definition.id, true);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDGold6, StringComparison.Ordinal)) {
            if (purchaseAction != null)
                purchaseAction(args.purchasedProduct.definition.id, true);
        }

        // Or ... an unknown product has been purchased by this user.
        else {
            if (purchaseAction != null)
                purchaseAction(args.purchasedProduct.definition.id, false);
        }
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Failure reports the store-specific id, while ProcessPurchase reports the general id;
    /// handlers cannot rely on one format.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {

        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.

        if (purchaseAction != null) purchaseAction(product.definition.storeSpecificId, false);

    }
}
