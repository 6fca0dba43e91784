/*
 * Wraps the Heyzap mediation SDK in one scene-wide object that starts the ad session, sets up the
 * show options, registers display listeners and fetches ads. Initialize must run first: it
 * registers the network listener, starts the session with PublisherID, fills the option objects,
 * hooks the listeners and makes the first fetch. Most public calls return at once when not running
 * on Android or iOS, so editor and desktop builds never reach the SDK. The SDK reports ad states
 * back through the private listeners. Those listeners only log, except that interstitial hides and
 * incentivized results are passed on to the public callbacks. isOpenAd is shared with the purchase
 * code, which sets it from the no-ads purchase state.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Heyzap;

public class AdsManager : MonoSingleton<AdsManager>
{
    /// <summary>
    /// 激励视频回调
    /// </summary>
    public Action<bool> OnIncentivizedAdClose;

    /// <summary>
    /// 插屏广告回调
    /// </summary>
    public Action OnInterstitiaClose;
    /// <summary>
    /// Reset to false by Initialize and set to true by ShowVideo just before a video is shown; the
    /// purchase code sets it false once the no-ads product is owned and true otherwise.
    /// </summary>
    public bool isOpenAd = false;

    /// <summary>
    /// Serialized, so a value set in the Inspector replaces the default; it is passed unchanged to
    /// HeyzapAds.Start.
    /// </summary>
    [SerializeField]
    private string PublisherID                          = "YOUR_HEYZAP_PUBLISHER_ID";

    /// <summary>
    /// Built once per instance and filled by InitDefaultOpeions; ShowVideo and ShowOfferwall pass
    /// these shared instances, so changing a field affects every later show.
    /// </summary>
    private HZBannerShowOptions _defaultBannerOptions   = new HZBannerShowOptions();
    private HZIncentivizedShowOptions _defaulIncentivizedOptions = new HZIncentivizedShowOptions();
    private HZShowOptions _defaultShowOptions           = new HZShowOptions();
    private HZOfferWallShowOptions _defaltOfferwallOptions = new HZOfferWallShowOptions();

    public void Initialize()
    {
        // Off device, Initialize returns before touching the SDK, so isOpenAd keeps whatever value
        // it already had.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        isOpenAd = false;

        // The display listeners are hooked before FetchAllAd, so states raised by the first fetch
        // already pass through them.
        HeyzapAds.SetNetworkCallbackListener(this.NetworkCallbackListener);
        HeyzapAds.HideDebugLogs();
        StartAd();
        InitDefaultOpeions();
        InitDisplayListener();

        FetchAllAd();
    }

    /// <summary>
    /// 加载广告
    /// </summary>
    public void FetchAllAd()
    {
        // Banner goes through FetchAd, whose switch has no Banner case, so only the incentivized
        // and interstitial requests reach the SDK; video and offer wall are not fetched here.
        FetchAd(ADType.Incentivized, "default");
        FetchAd(ADType.Interstitial, "default");
        FetchAd(ADType.Banner, "default");
    }

    /// <summary>
    /// Start Session
    /// </summary>
    public void StartAd()
    {
        // Starts the session with no start flags set.
        HeyzapAds.Start(PublisherID, HeyzapAds.FLAG_NO_OPTIONS);
    }

    /// <summary>
    /// 初始化配置
    /// </summary>
    private void InitDefaultOpeions()
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        // Every option object uses the tag "default", the same tag FetchAllAd and IsAvailable use,
        // so fetched and shown ads refer to the same placement.
        _defaultBannerOptions.Tag = "default";
        // The banner is placed at the top of the screen.
        _defaultBannerOptions.Position = "top";

        _defaulIncentivizedOptions.Tag = "default";
        _defaulIncentivizedOptions.IncentivizedInfo = "app incentivized info";
        _defaultShowOptions.Tag = "default";
        // The offer wall stays open after the user's first click.
        _defaltOfferwallOptions.ShouldCloseAfterFirstClick = false;
        _defaltOfferwallOptions.Tag = "default";
    }

    private void InitDisplayListener()
    {      
        // Each ad kind gets its own listener; only the interstitial and incentivized listeners
        // drive game callbacks, and the others only log.
        HZBannerAd.SetDisplayListener(this.BannerDisplayListener);
        HZInterstitialAd.SetDisplayListener(this.InterstitiaDisplayListener);
        HZIncentivizedAd.SetDisplayListener(this.IncentivizedDisplayListener);
        HZVideoAd.SetDisplayListener(this.VideoDisplayListener);
        HZOfferWallAd.SetDisplayListener(this.OfferWallDisplayListener);
    }

    public void ShowBannerAd()
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        // No banner once the no-ads purchase is recorded.
        if (Singleton<PlayerRecords>.Instance.isRemoveBanner)
        {
            return;
        }
        HZBannerAd.ShowWithOptions(this._defaultBannerOptions);
    }

    public void HideBannerAd()
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        HZBannerAd.Hide();
    }

    public void DestroyBannerAd()
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        HZBannerAd.Destroy();
    }

    public void ShowVideo()
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        // New fetches start first, but they do not include video, so the availability check below
        // relies on a video fetched earlier, for example through FetchVideoAd.
        FetchAllAd();
        // When no video is ready for the default tag, the method returns without showing anything
        // and leaves isOpenAd unchanged.
        if (!IsAvailable(ADType.Video))
        {
            return;
        }
        // The flag is set before the show call, so it is already true whatever the SDK then does.
        isOpenAd = true;
        HZVideoAd.ShowWithOptions(this._defaultShowOptions);
    }
    public void ShowIncentivized()
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        HZIncentivizedAd.ShowWithOptions(this._defaulIncentivizedOptions);
    }

    public void ShowInterstitial()
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        HZInterstitialAd.ShowWithOptions(this._defaultShowOptions);
    }

    public void ShowOfferwall()
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        // Unlike ShowVideo, this shows the offer wall without checking availability first.
        HZOfferWallAd.ShowWithOptions(this._defaltOfferwallOptions);
    }

    /// <summary>
    /// Fetch interstitial ad
    /// </summary>
    /// <param name="tag"></param>
    public void FetchInterstitialAd(string tag = "default")
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        // Equivalent to FetchAd(ADType.Interstitial, tag), except that it does nothing off device;
        // FetchVideoAd and FetchIncentivizedAd follow the same pattern.
        HZInterstitialAd.Fetch(tag);
    }

    /// <summary>
    /// Fetch a video ad
    /// </summary>
    /// <param name="tag"></param>
    public void FetchVideoAd(string tag = "default")
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        HZVideoAd.Fetch(tag);
    }

    /// <summary>
    /// Fetch incentivized ad
    /// </summary>
    /// <param name="tag"></param>
    public void FetchIncentivizedAd(string tag = "default")
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        HZIncentivizedAd.Fetch(tag);
    }

    /// <summary>
    /// Fetch Offerwall ad
    /// </summary>
    /// <param name="tag"></param>
    public void FetchOfferwallAd(string tag)
    {
        HZOfferWallAd.Fetch(tag);
    }

    /// <summary>
    /// Accepts on for debug logs on/off.
    /// </summary>
    /// <param name="on">If set to <c>true</c> on.</param>
    public void DebugLogSwitch(bool on)
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        // Initialize always hides the SDK logs, so call this after Initialize to see SDK logging.
        if(on)
        {
            HeyzapAds.ShowDebugLogs();
        }
        else
        {
            HeyzapAds.HideDebugLogs();
        }
    }

    /// <summary>
    /// Show the mediation test suite.
    /// </summary>
    public void ShowMediationTest()
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        HeyzapAds.ShowMediationTestSuite();
    }

    /// <summary>
    /// Determines whether this instance is available the specified type tag.
    /// </summary>
    /// <returns><c>true</c> if this instance is available the specified type tag; otherwise, <c>false</c>.</returns>
    /// <param name="type">Type.</param>
    /// <param name="tag">Tag.</param>
    public bool IsAvailable(ADType type,string tag = "default")
    {
        // Starts as false, so Banner and any type not listed always report unavailable.
        bool isAvaliable = false;
        switch (type)
        {
            case ADType.Interstitial:
                isAvaliable = HZInterstitialAd.IsAvailable(tag);
                break;
            case ADType.Video:
                isAvaliable = HZVideoAd.IsAvailable(tag);
                break;
            case ADType.Incentivized:
                isAvaliable = HZIncentivizedAd.IsAvailable(tag);
                break;
            case ADType.Banner:
                break;
            case ADType.Offerwall:
                isAvaliable = HZOfferWallAd.IsAvailable(tag);
                break;
        }
        return isAvaliable;
    }

    /// <summary>
    /// Fetchs the ad.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="tag">Tag.</param>
    public void FetchAd(ADType type,string tag ="default")
    {
        // Banner and any type not listed fall through with no fetch.
        switch (type)
        {
            case ADType.Interstitial:
                HZInterstitialAd.Fetch(tag);
                break;
            case ADType.Video:
                HZVideoAd.Fetch(tag);
                break;
            case ADType.Incentivized:
                HZIncentivizedAd.Fetch(tag);
                break;
            case ADType.Offerwall:
                HZOfferWallAd.Fetch(tag);
                break;
        }
    }

    /// <summary>
    /// Shows the ad.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="tag">Tag.</param>
    public void ShowAd(ADType type,string tag = "default")
    {
        // Each kind shows with its default options, whose tag is "default".
        switch (type)
        {
            case ADType.Interstitial:
                ShowInterstitial();
                break;
            case ADType.Video:
                ShowVideo();
                break;
            case ADType.Incentivized:
                ShowIncentivized();
                break;
            case ADType.Banner:
                ShowBannerAd();
                break;
            case ADType.Offerwall:
                ShowOfferwall();
                break;
        }
    }

    /// <summary>
    /// 接受GPDR，可广告个性化。
    /// </summary>
    public void AcceptGdpr()
    {
        HeyzapAds.SetGdprConsent(true);
    }

    /// <summary>
    /// 拒绝GPDR，广告只是随机类型。
    /// </summary>
    public void RejectGdpr()
    {
        HeyzapAds.SetGdprConsent(false);
    }

    public void MediationTestSuite()
    {
        // Same call as ShowMediationTest, but without the platform check.
        HeyzapAds.ShowMediationTestSuite();
    }

    /// <summary>
    ///   <para>从Heyzap Mediation SDK 接收到网络状态callbacks调用回调。</para>
    /// </summary>
    /// <param name="network">广告提供商</param>
    /// <param name="callback">调用类型</param>
    private void NetworkCallbackListener(string network, string callback)
    {
        Debug.Log("[" + network + "]: " + callback);
    }

    /// <summary>
    /// Banners the display listener.
    /// </summary>
    /// <param name="adState">Ad state.</param>
    /// <param name="adTag">Ad tag.</param>
    private void BannerDisplayListener(string adState,string adTag)
    {
        Debug.Log("BANNER: " + adState + " Tag : " + adTag);
    }

    /// <summary>
    /// Interstitias the display listener.
    /// </summary>
    /// <param name="adState">Ad state.</param>
    /// <param name="adTag">Ad tag.</param>
    private void InterstitiaDisplayListener(string adState, string adTag)
    {
        Debug.Log("INTERSTITIAL: " + adState + " Tag : " + adTag);
        // Only the exact state string "hide" fires OnInterstitiaClose; every other state is only
        // logged.
        if (adState != null && adState == "hide")
        {
            if (OnInterstitiaClose != null)
            {
                OnInterstitiaClose();
            }
        }
    }

    /// <summary>
    /// Incentivizeds the display listener.
    /// </summary>
    /// <param name="adState">Ad state.</param>
    /// <param name="adTag">Ad tag.</param>
    private void IncentivizedDisplayListener(string adState,string adTag)
    {
        // Maps SDK states to a reward flag: "incentivized_result_complete" gives true, while
        // "incentivized_result_incomplete" and "failed" give false. Any other state calls nothing
        // and, unlike the other listeners, is not logged.
        if (adState.Equals("incentivized_result_complete"))
        {
            if (OnIncentivizedAdClose != null)
            {
                OnIncentivizedAdClose(true);
            }
        }
        else if (adState.Equals("incentivized_result_incomplete"))
        {
            if (OnIncentivizedAdClose != null)
            {
                OnIncentivizedAdClose(false);
            }
        }
        else if (adState.Equals("failed"))
        {
            if (OnIncentivizedAdClose != null)
            {
                OnIncentivizedAdClose(false);
            }
        }
    }

    /// <summary>
    /// Offers the wall display listener.
    /// </summary>
    /// <param name="adState">Ad state.</param>
    /// <param name="adTag">Ad tag.</param>
    private void OfferWallDisplayListener(string adState, string adTag)
    {
        Debug.Log("OFFERWALL: " + adState + " Tag : " + adTag);
    }

    /// <summary>
    /// Videos the display listener.
    /// </summary>
    /// <param name="adState">Ad state.</param>
    /// <param name="adTag">Ad tag.</param>
    private void VideoDisplayListener(string adState, string adTag)
    {
        Debug.Log("VIDEO: " + adState + " Tag : " + adTag);
    }
}
