/*
 * Covers the welcome screen and the services behind it: the menu it opens, the full-version
 * purchase, ad scheduling, queued hints, boot logging and the store-page link. Most checks capture
 * the log printed while commands run and then search it or count matches in it. Ad and purchase
 * state is read from the ad and record singletons after each step, and a few private listeners and
 * counters are reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fight;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WelcomeTests : GameTest
{
    const string W = "/UIRoot/Bottom/WelcomeUI/";
    const string Menu = "/UIRoot/Middle/MenuUI/Center/";

    static string Output(params string[] commands)
    {
        // Runs the commands in order and returns everything they log as one string.
        return Output(() => { foreach (string c in commands) Run(c); });
    }

    static int Count(string log, string s)
    {
        // Split yields one more piece than there are matches, so "a x b x" split on "x" gives
        // three pieces and a count of two.
        return log.Split(s).Length - 1;
    }

    static string[] Hints()
    {
        Transform c = Find("/UIRoot/Top/HintUI/BG/Content").transform;
        // Only active items count, because closed hint items stay in the list as inactive
        // children.
        return Enumerable.Range(0, c.childCount).Select(c.GetChild).Where(t => t.gameObject.activeSelf)
            .Select(t => t.Find("info").GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void PlayFreeOpensTheMenuWithTheBanner()
    {
        GameObject welcome = Find(W);
        string log = Output("click " + W + "PlayFree");
        Assert.True(Showing("BGUI") && Showing("MenuUI"));
        // The welcome object itself is deactivated, not only marked as hidden.
        Assert.False(Showing("WelcomeUI") || welcome.activeSelf);
        Assert.Contains("Heyzap: banner shown", log);
        Assert.Contains("Purchaser_Google: products", log);
        Assert.Empty(Errors);
    }

    [Fact]
    public void BuyFullHintsUntilPurchasesStartThenTheStoreAnswersUnpaid()
    {
        string notFound = CommonString.GetStringByID(3), offline = CommonString.GetStringByID(2);
        Run("click " + W + "BuyFull");
        // Before the menu has been opened, BuyFull only shows hint string 3.
        Assert.Equal(new[] { notFound }, Hints());
        Run("click " + W + "PlayFree");
        Run("click /UIRoot/Bottom/BGUI/Back");
        Wait(1);
        string log = Output("click " + W + "BuyFull");
        // Once the menu has been visited, BuyFull tries to buy the banner product and the store
        // answers unpaid, which leaves ads on and the banner flag off.
        Assert.Contains("purchase of " + PurchaserManager.Instance.banner.skuid + " not paid", log);
        Assert.DoesNotContain("banner", log);
        Assert.DoesNotContain("interstitial", log);
        Assert.Equal(new[] { notFound }, Hints());
        Assert.True(AdsManager.Instance.isOpenAd);
        Assert.False(PlayerRecords.Instance.isRemoveBanner);
        // With no connection, hint string 2 is added but the purchase attempt is still logged.
        Run("call Application.set_internetReachability NotReachable");
        log = Output("click " + W + "BuyFull");
        Assert.Equal(new[] { notFound, offline }, Hints());
        Assert.Contains("not paid", log);
        Assert.Empty(Errors);
    }

    [Fact]
    public void OwnedProductTurnsAdsOffAndARunWithoutItTurnsThemOn()
    {
        // Listing the banner product as owned makes PlayFree hide and destroy the banner and store
        // the RemoveBanner flag as 1.
        Purchaser_Google.OwnedForTest.Add(PurchaserManager.Instance.banner.skuid);
        string log = Output("click " + W + "PlayFree");
        Assert.Contains("banner hidden", log);
        Assert.Contains("banner destroyed", log);
        Assert.False(AdsManager.Instance.isOpenAd);
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveBanner"));
        Run("click /UIRoot/Bottom/BGUI/Back");
        Wait(1);
        log = Output("click " + W + "BuyFull", "click " + W + "PlayFree");
        // Once the product is owned, BuyFull shows hint string 1 and starts no purchase.
        Assert.Equal(new[] { CommonString.GetStringByID(1) }, Hints());
        Assert.DoesNotContain("Purchasing", log);
        Assert.DoesNotContain("banner shown", log);
        Application.Quit();
        // After a reboot, ads are on again and the stored flag is back to 0.
        Reboot();
        Run("click " + W + "PlayFree");
        Assert.True(AdsManager.Instance.isOpenAd);
        Assert.False(PlayerRecords.Instance.isRemoveBanner);
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveBanner"));
    }

    [Fact]
    public void HintsShowFiveAtOnceCloseAfterThreeSecondsAndReuseItems()
    {
        for (int i = 1; i <= 6; i++)
            Run("call HintManager.ShowHint h" + i);
        // All six hints are active at once at first.
        Assert.Equal(6, Hints().Length);
        Wait(1);
        // A second later only five remain, with the oldest, h1, closed.
        Assert.Equal(new[] { "h2", "h3", "h4", "h5", "h6" }, Hints());
        Wait(3);
        Assert.Empty(Hints());
        Run("call HintManager.ShowHint again");
        Assert.Equal(new[] { "again" }, Hints());
        // The "again" hint reuses a closed item, so the list does not grow.
        Assert.Equal(7, Find("/UIRoot/Top/HintUI/BG/Content").transform.childCount);
        // Five hints time out and start closing; a sixth closes none of them a second time, so each later hint has its own item.
        for (int i = 1; i <= 5; i++)
            Run("call HintManager.ShowHint k" + i);
        Wait(3.1f);
        Run("call HintManager.ShowHint k6");
        Wait(4);
        for (int i = 1; i <= 6; i++)
            Run("call HintManager.ShowHint m" + i);
        // At the end all six new hints are active together, in the order they were shown.
        Assert.Equal(new[] { "m1", "m2", "m3", "m4", "m5", "m6" }, Hints());
        Assert.Empty(Errors);
    }

    [Fact]
    public void ThirtySecondsWithoutATouchShowAnInterstitial()
    {
        Run("click " + W + "PlayFree");
        Assert.Equal(1, Count(Output(() => Wait(31)), "interstitial shown"));
        Run("touch 360 900");
        // A touch restarts the idle timer, so another 31 seconds show nothing.
        Assert.Equal(0, Count(Output(() => Wait(31)), "interstitial shown"));
    }

    [Fact]
    public void GameOverSkipsFiveGamesThenCountsLossesPerModeAndTypeChanges()
    {
        Run("click " + W + "PlayFree");
        int done = 0;
        var games = new (EGameType, bool)[]
        {
            (EGameType.Single, false), (EGameType.Single, false), (EGameType.Single, false), (EGameType.Single, false),
            (EGameType.Single, false), (EGameType.Single, false), (EGameType.Single, false),
            (EGameType.Multi, true), (EGameType.Multi, true), (EGameType.Multi, false),
            (EGameType.Stage, false), (EGameType.Stage, true), (EGameType.Single, true),
            (EGameType.Stage, true), (EGameType.Multi, true), (EGameType.Single, false),
        };
        // Runs GameOver for each game in turn and counts the interstitials each call logs.
        var ads = games.Select(g => Count(Output(() => AdController.Instance.GameOver(g.Item1, g.Item2, () => done++)), "interstitial shown"));
        // In this sequence ads come after the 7th, 10th, 13th and 16th games, and every completion
        // callback runs.
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 1, 0, 0, 1, 0, 0, 1, 0, 0, 1 }, ads.ToArray());
        Assert.Equal(games.Length, done);
    }

    [Fact]
    public void PauseAndQuitByHandShowAdsWithoutRunningTheLastGameOverCallback()
    {
        Run("click " + W + "PlayFree");
        int exits = 0;
        AdController.Instance.GameOver(EGameType.Multi, true, () => exits++);
        Run("click " + Menu + "MultiPlay");
        Wait(1.5f);
        // FactorPauseAd, a private count read by reflection, is how many pause-and-continue cycles
        // this test runs.
        int n = Field<int>(AdController.Instance, "FactorPauseAd");
        string log = "";
        for (int i = 0; i < n; i++)
            log += Output("click /UIRoot/Bottom/FightUI/Pause", "click /UIRoot/Top/PauseUI/Continue");
        Assert.Equal(n, Count(log, "banner shown"));
        // Each pause shows the banner, but those cycles together bring only one interstitial.
        Assert.Equal(1, Count(log, "interstitial shown"));
        Assert.True(Showing("FightUI"));
        log = Output("click /UIRoot/Bottom/FightUI/Pause", "click /UIRoot/Top/PauseUI/Quit", "click " + Menu + "MultiPlay");
        // Quitting right after and starting a new game shows no interstitial. The quit after the
        // one-second wait shows one.
        Assert.Equal(0, Count(log, "interstitial shown"));
        Wait(1);
        log = Output("click /UIRoot/Bottom/FightUI/Pause", "click /UIRoot/Top/PauseUI/Quit");
        Assert.Equal(1, Count(log, "interstitial shown"));
        // The callback passed to the earlier GameOver ran once in all, so the quits did not run it
        // again.
        Assert.Equal(1, exits);
        Assert.Empty(Errors);
    }

    static void Listen(string listener, params string[] states)
    {
        // The display listeners are private instance methods. Each one gets the state and the tag
        // "default".
        MethodInfo m = typeof(AdsManager).GetMethod(listener, BindingFlags.NonPublic | BindingFlags.Instance);
        foreach (string s in states)
            m.Invoke(AdsManager.Instance, new object[] { s, "default" });
    }

    [Fact]
    public void AdsManagerMapsDisplayStatesToItsCallbacks()
    {
        Run("click " + W + "PlayFree");
        AdsManager ads = AdsManager.Instance;
        var rewards = new List<bool>();
        int closed = 0;
        ads.OnIncentivizedAdClose = rewards.Add;
        ads.OnInterstitiaClose = () => closed++;
        Listen("IncentivizedDisplayListener", "show", "incentivized_result_complete", "incentivized_result_incomplete", "failed", "hide");
        Listen("InterstitiaDisplayListener", "show", "failed", "hide");
        // Only the complete result rewards. Incomplete and failed report false, and show and hide
        // report nothing.
        Assert.Equal(new[] { true, false, false }, rewards);
        // Among the show, failed and hide states, the interstitial close callback runs only once.
        Assert.Equal(1, closed);
        int revived = 0;
        AdController.Instance.ShowIncentivizedAd(() => revived++);
        // ShowIncentivizedAd runs its callback once right away and clears the close hook
        // afterwards.
        Assert.Equal(1, revived);
        Assert.Null(ads.OnIncentivizedAdClose);
        PlayerRecords.Instance.isRemoveBanner = true;
        // With the banner removed, video and banner requests log nothing, but an interstitial is
        // still shown.
        Assert.DoesNotContain("Heyzap", Output(() => { ads.ShowAd(ADType.Video); ads.ShowAd(ADType.Banner); }));
        Assert.Contains("Heyzap: interstitial shown", Output(() => ads.ShowAd(ADType.Interstitial)));
    }

    [Fact]
    public void BootStartsAnalyticsAndAttributionAndEventsPrintTheirValues()
    {
        string log = Output(Reboot);
        Assert.Contains("Adjust: start YOUR_ADJUST_APP_TOKEN Sandbox", log);
        Assert.Contains("GameAnalytics: Initialize", log);
        log = Output("click " + W + "PlayFree", "click " + Menu + "Stage");
        Wait(1);
        // By path this finds the first row clone, which is stage 1001.
        log += Output(() => { Run("click /UIRoot/Middle/LevelUI/Content/LevelItem(Clone)/bg"); Wait(1); });
        Assert.Contains("GameAnalytics: NewDesignEvent Func:ClickStageBtn 1", log);
        Assert.Contains("GameAnalytics: NewProgressionEvent Start 1001", log);
        Assert.Empty(Errors);
    }

    [Fact]
    public void LikeOpensTheMarketPageOfTheApp()
    {
        // The Like button opens the app's store page through an Android view intent built from
        // Application.identifier.
        Assert.Contains("currentActivity.startActivity(new android.content.Intent(android.content.Intent.ACTION_VIEW, "
            + "android.net.Uri.parse(new java.lang.String(\"market://details?id=" + Application.identifier + "\"))))",
            Output("click " + W + "Like"));
    }
}
