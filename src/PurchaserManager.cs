/*
 * Routes the in-app purchase of a single no-ads product to the store back end for the current
 * platform: Google on Android, iOS on iPhone, and nothing elsewhere. Initialize picks the platform
 * and hands the product id lists, plus OnInitialized, to that back end. Once the back end reports
 * back, UpdateNoAdsState reads whether the product is owned and pushes the result into
 * AdsManager.isOpenAd, PlayerRecords and AdController. RemoveAds is the entry point for buying. It
 * shows a hint when the product is already owned or cannot be found; otherwise it starts a
 * purchase. The purchase result comes back through RmoveAdsCallBack, which then runs the caller's
 * callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PurchaserManager : MonoSingleton<PurchaserManager>
{
    /// <summary>
    /// Holds the callback of the latest RemoveAds call; each call replaces it, so only the most
    /// recent caller is notified.
    /// </summary>
    public System.Action RemoveAdsCallBack;
    /// <summary>
    /// Defaults to Google and is changed only by Initialize, so IsInitialized and product lookups
    /// use the Google back end until Initialize has run.
    /// </summary>
    public PlatformType purchaserPlatform = PlatformType.Google;
    /// <summary>
    /// The one product this class sells; its skuid is the key for every lookup, and lookups return
    /// the back end's own Product, so this instance supplies only the id and type.
    /// </summary>
    public Product banner = new Product() { productType = ProductType.inapp, skuid = "com.lorrofen.hockey.elite.free.noads", price = string.Empty };
    //----検査機能
    //-------------------------------------------------------------------public
    /// <summary>
    /// 課金検査機能(存在かまどうか)︎
    /// </summary>
    /// <returns></returns>
    public bool IsInitialized()
    {
        // Counts as initialized only when the chosen back end reports IniSucceed; None and Inland
        // always give false, which blocks BuyProductID and RestorePurchases.
        if (purchaserPlatform == PlatformType.Google)
        {
            return MonoSingleton<Purchaser_Google>.Instance.InitState == PurChaserIniState.IniSucceed;
        }
        else if (purchaserPlatform == PlatformType.iOS)
        {
            return MonoSingleton<Purchaser_iOS>.Instance.InitState == PurChaserIniState.IniSucceed;
        }
        return false;
    }

    //----実行機能
    //-------------------------------------------------------------------public

    /// <summary>
    /// 課金SDK実行機能
    /// </summary>
    public void Initialize()
    {
        // Android keeps the Google default, iPhone switches to iOS, and any other platform gets
        // None, so no store SDK is started.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            purchaserPlatform = PlatformType.iOS;
        }
        else if (Application.platform != RuntimePlatform.Android)
        {
            purchaserPlatform = PlatformType.None;
        }
        // With the single product, Products holds its skuid, there are no subscription ids, and
        // the same skuid is also passed as the no-ads id.
        var allProducts = new List<Product>();
        allProducts.Add(banner);
        var Products = new string[allProducts.Count];
        for (int i = 0; i < Products.Length; i++)
        {
            Products[i] = allProducts[i].skuid;
        }
        var Subs = new string[0];
        var NoAds = new string[] { banner.skuid };
        switch (purchaserPlatform)
        {
            case PlatformType.None:
                break;
            case PlatformType.Google:
                // OnInitialized is passed as the completion callback, so the no-ads state is
                // refreshed once the store reports back.
                MonoSingleton<Purchaser_Google>.Instance.IniSdk(Products, Subs, NoAds, OnInitialized);
                break;
            case PlatformType.iOS:
                MonoSingleton<Purchaser_iOS>.Instance.IniSdk(Products, Subs, NoAds, OnInitialized);
                break;
            case PlatformType.Inland:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 所有製品列表
    /// </summary>
    /// <returns></returns>
    public Product GetProductsByID(string storeid)
    {
        // Returns null for None, for Inland, or when the back end returns null; callers treat null
        // as not available.
        switch (purchaserPlatform)
        {
            case PlatformType.None:
                break;
            case PlatformType.Google:
                return MonoSingleton<Purchaser_Google>.Instance.GetProductsByID(storeid);
            case PlatformType.iOS:
                return MonoSingleton<Purchaser_iOS>.Instance.GetProductsByID(storeid);
            case PlatformType.Inland:
                break;
            default:
                break;
        }

        return null;
    }

    /// <summary>
    /// 完了処理機能(完了的に実装される)
    /// </summary>
    public void OnInitialized()
    {
        UpdateNoAdsState();
    }

    /// <summary>
    /// Updates the no ads state.
    /// </summary>
    public void UpdateNoAdsState()
    {
        // The product counts as owned only when the back end's product exists and its ishas is
        // true; any other result, including a product the store has not loaded, counts as not
        // owned and turns ads on.
        Product product = GetProductsByID(banner.skuid);
        if (product != null && product.ishas)
        {
            // When the product is owned, ads are switched off, the saved flag is set, and the
            // banner is hidden and then destroyed through AdController.
            MonoSingleton<AdsManager>.Instance.isOpenAd = false;

            Singleton<PlayerRecords>.Instance.isRemoveBanner = true;
            Singleton<PlayerRecords>.Instance.SaveHaveBanner();
            MonoSingleton<AdController>.Instance.HideBannerAd();
            MonoSingleton<AdController>
                .Instance.DestroyBannerAd();
        }
        else
        {
            // When it is not owned, isOpenAd becomes true and the saved flag is cleared and saved.
            MonoSingleton<AdsManager>.Instance.isOpenAd = true;
            Singleton<PlayerRecords>.Instance.isRemoveBanner = false;
            Singleton<PlayerRecords>.Instance.SaveHaveBanner();
        }
    }

    public bool BuyProductID(string storeid, System.Action<Product> callBack = null)
    {
        // Returns true only when a purchase request was handed to the back end; the purchase
        // result itself arrives later through callBack.
        if (IsInitialized())
        {
            Product product = GetProductsByID(storeid);
            if (product != null)
            {
                switch (purchaserPlatform)
                {
                    case PlatformType.None:
                        break;
                    case PlatformType.Google:
                        // On Google the buy call depends on the product type, while on iOS a
                        // single call covers every type.
                        switch (product.productType)
                        {
                            case ProductType.inapp:
                                MonoSingleton<Purchaser_Google>.Instance.BuyInApp(product.skuid, callBack);
                                break;
                            case ProductType.subs:
                                MonoSingleton<Purchaser_Google>.Instance.BuySubs(product.skuid, callBack);
                                break;
                            default:
                                break;
                        }
                        break;
                    case PlatformType.iOS:
                        MonoSingleton<Purchaser_iOS>.Instance.BuyProcuctById(product.skuid, callBack);
                        break;
                    case PlatformType.Inland:
                        break;
                    default:
                        break;
                }

                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.productName));
                return true;
            }
            else
            {
                // For an unknown product the back end is asked to query its inventory or product
                // info again, and false is returned without buying.
                switch (purchaserPlatform)
                {
                    case PlatformType.None:
                        break;
                    case PlatformType.Google:
                        MonoSingleton<Purchaser_Google>.Instance.QueryInventoryInApp();
                        MonoSingleton<Purchaser_Google>.Instance.QueryInventorySubs();
                        break;
                    case PlatformType.iOS:
                        MonoSingleton<Purchaser_iOS>.Instance.RequstProductInfo(storeid);
                        break;
                    case PlatformType.Inland:
                        break;
                    default:
                        break;
                }

                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                return false;
            }
        }
        else
        {
            // ... report the fact Purchaser has not succeeded initializing yet
            Debug.Log("BuyProductID FAIL. Not initialized.");
            return false;

        }
    }

    /// <summary>
    /// The ios specific handling decltd.
    /// </summary>
    public void RestorePurchases()
    {
        // Only iOS restores purchases through this call; on Google it returns without action once
        // the init check passes.
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        if(purchaserPlatform == PlatformType.iOS)
        {
            MonoSingleton<Purchaser_iOS>.Instance.Restore();
        }
    }

    /// <summary>
    /// remove Ads
    /// </summary> 
    public void RemoveAds(Action callback = null)
    {
        // The callback is stored before any check, so even an early return replaces the previous
        // one.
        RemoveAdsCallBack = callback;
        Debug.Log(MonoSingleton<PurchaserManager>.Instance.banner.skuid);
        Product data = MonoSingleton<PurchaserManager>.Instance.GetProductsByID(MonoSingleton<PurchaserManager>.Instance.banner.skuid);
        // When the product is already owned, a hint is shown and no purchase starts.
        if (data != null && data.ishas)
        {
            Singleton<HintManager>.Instance.ShowHint(CommonString.GetStringByID(1));
            return;
        }
        // The no-network hint does not return, so the product checks below still run.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Singleton<HintManager>.Instance.ShowHint(CommonString.GetStringByID(2));
        }

        if (data == null)
        {
            Singleton<HintManager>.Instance.ShowHint(CommonString.GetStringByID(3));
        }
        else
        {
            // The back end gets RmoveAdsCallBack, not the stored callback; RmoveAdsCallBack later
            // calls the stored one.
            bool isNoAd = MonoSingleton<PurchaserManager>.Instance.BuyProductID(data.skuid, RmoveAdsCallBack);
            if (isNoAd)
            {
                // A request that was started calls SetOpenAD(true) on AdController right away,
                // before the purchase result is known.
                MonoSingleton<AdController>.Instance.SetOpenAD(true);
            }
        }
    }

    public void RmoveAdsCallBack(Product data)
    {
        string skuid = MonoSingleton<PurchaserManager>.Instance.banner.skuid;
        // The no-ads state is refreshed only for the matching skuid when it is owned, but the
        // stored callback runs in every case, including null data.
        if (data != null && data.skuid == skuid && data.ishas == true)
        {
            MonoSingleton<PurchaserManager>.Instance.UpdateNoAdsState();
        }
        if (RemoveAdsCallBack != null)
        {
            RemoveAdsCallBack();
        }
    }

    public void OnPurchaseSuccess()
    {

    }
    public void OnPurchaseFail()
    {
        if (MonoSingleton<AdsManager>.Instance.isOpenAd == false)
        {
            MonoSingleton<AdsManager>.Instance.ShowInterstitial();
        }
    }
}
