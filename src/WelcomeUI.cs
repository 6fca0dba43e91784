/*
 * Welcome screen that shows the app version and offers two buttons. Play free switches to the menu
 * state, and buy full starts the remove-ads purchase. When the purchase callback runs, the flag is
 * recorded and saved, the banner ad is hidden and destroyed, and the purchase is reported to
 * analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class WelcomeUI : WelcomeUIBase
{
    public const string NAME = "WelcomeUI";

    /// <summary>
    /// Set to false after the first show, so the base show animation is skipped only the first
    /// time.
    /// </summary>
    bool firstTime = true;

    void BindingBtnEvent()
    {
        Btn_BuyFull.onClick.AddListener(BtnEvnt_BuyFull);
        Btn_PlayFree.onClick.AddListener(BtnEvnt_PlayFree);
    }

    void BtnEvnt_BuyFull()
    {
        RmoveAds();
    }

    void BtnEvnt_PlayFree()
    {
        MonoSingleton<Main>.Instance.ChangeState("MenuState");
    }

    protected override void OnInitialize(UnityEngine.Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();

		Txt_GameVersion.text = "Version: " + Application.version;
    }

    protected override void DoShowAnimation()
    {
        if (!firstTime)
        {
            base.DoShowAnimation();
        }
        firstTime = false;
    }

    protected override void DoCloseAnimation(System.Action callback)
    {
        // The callback runs at once, without the base close animation.
        if (callback != null)
            callback();
    }

    public void RmoveAds()
    {
        // RmoveAdsCallBack is handed to the purchase manager, and the ad removal happens only when
        // it is called.
        MonoSingleton<PurchaserManager>.Instance.RemoveAds(RmoveAdsCallBack);
    }

    public void RmoveAdsCallBack()
    {
        // The flag is set before SaveHaveBanner so the saved record includes it.
        Singleton<PlayerRecords>.Instance.isRemoveBanner = true;
        Singleton<PlayerRecords>.Instance.SaveHaveBanner();
        MonoSingleton<AdController>.Instance.HideBannerAd();
        MonoSingleton<AdController>.Instance.DestroyBannerAd();

        MonoSingleton<GameAnalyticsManager>.Instance.PurchaseNoAD();
    }
}
