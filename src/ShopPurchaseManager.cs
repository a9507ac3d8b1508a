/*
 * Registers ten consumable products with Unity IAP, each under the same identifier for Google Play
 * and the Mac App Store, and starts store initialization from the constructor. When the store
 * reports ready, the saved controller is used to list localized prices and to start purchases.
 * Each processed purchase has its purchase token dug out of the nested receipt and handed to
 * Shop.VerifyWithServerInAppProduct, and is then reported to the store as complete.
 */
using Facebook.Unity;
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;


public class ShopPurchaseManager : IStoreListener
{
    /// <summary>
    /// Set only by OnInitialized; it stays null while initialization is pending or after it fails.
    /// </summary>
    private IStoreController controller;
    private IExtensionProvider extensions;

    //Bundles
    private const string shop_bundle_1 = "smc_bundle_1";
    private const string shop_bundle_2 = "smc_bundle_2";
    private const string shop_bundle_3 = "smc_bundle_3";


    private const string shop_credits_1_0 = "smc_credits_1_0";
    private const string shop_credits_1 = "smc_credits_1";
    private const string shop_credits_2 = "smc_credits_2";
    private const string shop_credits_3 = "smc_credits_3";
    private const string shop_credits_4 = "smc_credits_4";
    private const string shop_credits_5 = "smc_credits_5";
    private const string shop_credits_6 = "smc_credits_6";

    public ShopPurchaseManager()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(shop_bundle_1, ProductType.Consumable, new IDs
        {
            { shop_bundle_1, GooglePlay.Name },
            { shop_bundle_1, MacAppStore.Name }
        });
        builder.AddProduct(shop_bundle_2, ProductType.Consumable, new IDs
        {
            { shop_bundle_2, GooglePlay.Name },
            { shop_bundle_2, MacAppStore.Name }
        });
        builder.AddProduct(shop_bundle_3, ProductType.Consumable, new IDs
        {
            { shop_bundle_3, GooglePlay.Name },
            { shop_bundle_3, MacAppStore.Name }
        });


        builder.AddProduct(shop_credits_1_0, ProductType.Consumable, new IDs
        {
            { shop_credits_1_0, GooglePlay.Name },
            { shop_credits_1_0, MacAppStore.Name }
        });

        builder.AddProduct(shop_credits_1, ProductType.Consumable, new IDs
        {
            { shop_credits_1, GooglePlay.Name },
            { shop_credits_1, MacAppStore.Name }
        });
        builder.AddProduct(shop_credits_2, ProductType.Consumable, new IDs
        {
            { shop_credits_2, GooglePlay.Name },
            { shop_credits_2, MacAppStore.Name }
        });

        builder.AddProduct(shop_credits_3, ProductType.Consumable, new IDs
        {
            { shop_credits_3, GooglePlay.Name },
            { shop_credits_3, MacAppStore.Name }
        });

        builder.AddProduct(shop_credits_4, ProductType.Consumable, new IDs
        {
            { shop_credits_4, GooglePlay.Name },
            { shop_credits_4, MacAppStore.Name }
        });

        builder.AddProduct(shop_credits_5, ProductType.Consumable, new IDs
        {
            { shop_credits_5, GooglePlay.Name },
            { shop_credits_5, MacAppStore.Name }
        });

        builder.AddProduct(shop_credits_6, ProductType.Consumable, new IDs
        {
            { shop_credits_6, GooglePlay.Name },
            { shop_credits_6, MacAppStore.Name }
        });

        // Initialization runs asynchronously, and its outcome comes back through OnInitialized or
        // OnInitializeFailed on this instance.
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;
    }

    public Dictionary<string, string> GetShopPrices()
    {
        Dictionary<string, string> result = new Dictionary<string, string>();

        // Before initialization this check makes the method return an empty dictionary instead of
        // failing.
        if (controller != null)
        {
            foreach (var product in controller.products.all)
            {
                // Keys are the product ids registered in the constructor, so a call might yield an
                // entry like "smc_credits_1" mapped to the store's localized price text.
                result.Add(product.definition.id, product.metadata.localizedPriceString);
            }
        }

        return result;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        try
        {
            // The receipt is unwrapped in three layers: the outer receipt JSON, the string in its
            // Payload field, and the string in that payload's json field, which holds
            // purchaseToken.
            var receiptJson = JSON.Parse(e.purchasedProduct.receipt);

            // ToString on a SimpleJSON string node gives quoted, escaped text, so Unescape and
            // then Trim of the quotes turn it back into parseable JSON.
            var payload = receiptJson["Payload"].ToString();
            payload = Regex.Unescape(payload);
            payload = payload.Trim('"');

            var payloadJson = JSON.Parse(payload);
            var json = payloadJson["json"].ToString();
            // The json field is only trimmed of quotes, because the earlier Unescape already
            // removed the inner escaping.
            json = json.Trim('"');
            var payloadJson2 = JSON.Parse(json);
            var purchaseToken = payloadJson2["purchaseToken"].ToString();
            purchaseToken = purchaseToken.Trim('"');

            Shop.VerifyWithServerInAppProduct(e.purchasedProduct, purchaseToken, null);
        }
        catch (Exception)
        {
        }

        // Complete is returned even if any parsing step or the verification call throws, which
        // tells the store to finish the transaction rather than redeliver it.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
    }

    public void PurchaseInAppProduct(string productId)
    {
        // Needs OnInitialized to have run first, since controller is null until then; productId
        // should be one of the ids registered in the constructor.
        controller.InitiatePurchase(productId);
    }
}
