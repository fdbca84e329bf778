using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These IDs must match the products configured in the store; all four are consumable, so each
    /// can be bought repeatedly.
    /// </summary>
    public static string kProductCoin1 = "com.coins.1";
    public static string kProductCoin2 = "com.coins.2";
    public static string kProductCoin3 = "com.coins.3";
    public static string kProductCoin4 = "com.coins.4";
    /// <summary>
    /// Static, so the store references outlive this component and a later instance skips
    /// initialization.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;


    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // The early return stops a second call from initializing again once both references are
        // set.
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(kProductCoin1, ProductType.Consumable);
        builder.AddProduct(kProductCoin2, ProductType.Consumable);
        builder.AddProduct(kProductCoin3, ProductType.Consumable);
        builder.AddProduct(kProductCoin4, ProductType.Consumable);
        // Asynchronous: the result arrives in OnInitialized or OnInitializeFailed, and until then
        // IsInitialized stays false.
        UnityPurchasing.Initialize(this, builder);
    }
    private bool IsInitialized()
    {
        // Both references are set together in OnInitialized; after OnInitializeFailed they stay
        // null, so buy and restore calls only log.
        return m_StoreController != null && m_StoreExtensionProvider != null;

    }

    public void BuyCoin1()
    {
        BuyProductID(kProductCoin1);
    }
    public void BuyCoin2()
    {
        BuyProductID(kProductCoin2);
    }
    public void BuyCoin3()
    {
        BuyProductID(kProductCoin3);
    }
    public void BuyCoin4()
    {
        BuyProductID(kProductCoin4);
    }

    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    // --- IStoreListener

    public  void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Credits coins per product: coins.1 gives 1000, coins.2 2200, coins.3 3500, coins.4 5000.
    /// Matching is ordinal, so IDs must match exactly, including case.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, kProductCoin1, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 0) + 1000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductCoin2, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 0) + 2200);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductCoin3, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 0) + 3500);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductCoin4, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 0) + 5000);
        }

        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete tells the store the purchase is finished and will not be redelivered, so coins
        // must be credited before returning. Unrecognized products are completed too, with no
        // coins.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific ID, which can differ from the generic ID held in the
        // kProductCoin fields.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }


}
