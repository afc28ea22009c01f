/*
 * Sells one non-consumable product that removes ads. Start initializes the store once, and
 * OnInitialized stores the controller and extensions in static fields that later scene loads keep;
 * buying or restoring before then only logs. A processed purchase of that product sets the shared
 * flag, saves it and hides the banner.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Heyzap;
using PrideVex;

/// <summary>
/// The ad-removal purchase through Unity Purchasing. The store connection is static, so it is made
/// once per process.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    public static string kProductIDNonConsumable = "removeads";

    static IStoreController m_StoreController;
    static IExtensionProvider m_StoreExtensionProvider;

    void Start()
    {
        // Until OnInitialized has run the field stays null, so a second Start before then
        // initializes again.
        if (m_StoreController == null)
            InitializePurchasing();
    }

    public void InitializePurchasing()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyNonConsumable()
    {
        if (m_StoreController != null)
            m_StoreController.InitiatePurchase(kProductIDNonConsumable);
        else
            Debug.Log("BuyNonConsumable FAIL. Not initialized.");
    }

    public void RestorePurchases()
    {
        if (m_StoreExtensionProvider == null)
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        // Restored products come back through ProcessPurchase; the callback only logs the result.
        m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(result =>
        {
            Debug.Log("RestorePurchases continuing: " + result);
        });
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// The ad removal is kept for good: no banner, interstitial or promo comes again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison, so the id must match exactly; any other product is still
        // acknowledged as Complete without effect.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            Utilities.bannerRemoved = true;
            // Saved at once, so Utilities.Check reads 1 on a later start.
            PlayerPrefs.SetInt("bannerRemoved", 1);
            PlayerPrefs.Save();
            HZBannerAd.Hide();
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("OnPurchaseFailed: " + product.definition.id + ", " + failureReason);
    }
}
