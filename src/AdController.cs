/*
 * Decides when interstitial ads appear, using counters kept across game ends, pauses, self-quits
 * and idle time, and forwards banner and rewarded-ad requests to AdsManager. GameOver skips ads
 * for the first five games since launch. After that, a mode-switch counter is checked first, then
 * a per-mode counter. The callback passed to GameOver runs at once when no ad is shown; otherwise
 * it becomes the interstitial close handler, or runs at once if no interstitial is available.
 * Pause, quit and idle ads clear the stored callback first, so they never run a stale game-end
 * callback.
 */
using System;
using UnityEngine;

public class AdController : MonoSingleton<AdController> {
    private int _totalPlayCount;    // 打开游戏到现在打了多少把
    private int _p1Counter;         // 单局输
    private int _p2Counter;         // 破纪录    多人
    private int _stageCounter;      // 闯关模式 输

    /// <summary>
    /// Counts games played within the first two of a streak in one mode. The second repeat of a
    /// mode resets it, so A, B, C or A, A, B reach 3 and show an ad, while A, A, A does not.
    /// </summary>
    private int _gametypeCounter;
    private int _singleGametypePlayCount;
    private Fight.EGameType _gameType;

    // 规则系数
    private const int FACTOR_NO_COUNT = 5;
    private const int FACTOR_SINGLE_LOSS = 2;
    private const int FACTOR_MULTI = 3;
    private const int FACTOR_TYPE_CHANGE = 3;
    private const int FACTOR_STAGE_LOSS = 2;

    // 计时器
    private float _noTouchTimer;
    /// <summary>
    /// Seconds without any touch before an idle interstitial is shown.
    /// </summary>
    private const float _NoTouchTimeToAd = 30f;
    // 暂停次数
    private int _pauseCounter;
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the pause threshold is 3, 4 or 5,
    /// re-rolled after each pause ad.
    /// </summary>
    private int FactorPauseAd = 3;
    // 中途离开
    private int _quitPlayerself;
    private const int FACTOR_QUIT = 2;

    private Action _interstitialAdCallback;
    private Action _onIncentivizedAdClose;

    /// <summary>
    /// Starts the idle deadline 30 seconds from scene start.
    /// </summary>
    private void Start() {
        Singleton<PlayerRecords>.Instance.LoadIsHaveBanner();
        AdsManager.Instance.Initialize();
        PurchaserManager.Instance.Initialize();
        FactorPauseAd = UnityEngine.Random.Range(3, 6);
        _noTouchTimer = Time.time + _NoTouchTimeToAd;
    }

    /// <summary>
    /// A mode change clears the streak count and all three per-mode loss counters, so losses never
    /// carry over between modes.
    /// </summary>
    private bool SetGameType(Fight.EGameType type) {
        if (_gameType != type) {
            _singleGametypePlayCount = 0;
            _p1Counter = 0;
            _p2Counter = 0;
            _stageCounter = 0;
        } else {
            _singleGametypePlayCount++;
        }
        if (_singleGametypePlayCount < 2) {
            _gametypeCounter++;
        } else {
            _gametypeCounter = 0;
        }
        _gameType = type;

        if (_gametypeCounter >= FACTOR_TYPE_CHANGE) {
            ShowInterstitialAd();
            _gametypeCounter = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// _totalPlayCount rises on every call. The first five calls only run the callback, without
    /// touching any streak or mode counter, so that tracking starts with the sixth game.
    /// </summary>
    public void GameOver(Fight.EGameType type, bool isP1Win, Action callback = null) {
        _totalPlayCount++;
        _pauseCounter = 0;
        _interstitialAdCallback = callback;

        //移除初期5把广告
        if (_totalPlayCount <= FACTOR_NO_COUNT) {
            if (_interstitialAdCallback != null) {
                _interstitialAdCallback();
            }
            return;
        }

        // Once SetGameType has shown an ad, the mode counters below are left alone, so one game
        // shows at most one ad and its callback runs once.
        var showAD = SetGameType(type);

        switch (type) {
            case Fight.EGameType.Single:
                // Single counts only losses; with a factor of 2, every second Single loss since
                // the last reset shows an ad.
                if (!isP1Win) {
                    showAD = showAD || CheckCounter(ref _p1Counter, FACTOR_SINGLE_LOSS);
                }
                break;
            case Fight.EGameType.Multi:
                // Multi counts every game regardless of winner, so every third Multi game shows an
                // ad.
                showAD = showAD || CheckCounter(ref _p2Counter, FACTOR_MULTI);
                break;
            case Fight.EGameType.Stage:
                if (!isP1Win) {
                    showAD = showAD || CheckCounter(ref _stageCounter, FACTOR_STAGE_LOSS);
                }
                break;
        }

        if (!showAD) {
            if (_interstitialAdCallback != null) {
                _interstitialAdCallback();
            }
        }
    }

    /// <summary>
    /// Increments first, then shows an ad and resets to 0 on reaching factor; with factor 2, calls
    /// 1 and 2 give false and then true.
    /// </summary>
    private bool CheckCounter(ref int counter, int factor) {
        counter += 1;
        if (counter >= factor) {

            ShowInterstitialAd();
            counter = 0;
            return true;
        }
        return false;
    }

    private void Update() {
        // Runs every frame; any touch pushes the idle deadline 30 seconds ahead.
        if (Input.touchCount > 0) {
            _noTouchTimer = Time.time + _NoTouchTimeToAd;
        }
        // Each 30-second stretch with no touch shows one interstitial, and the deadline is then
        // rearmed.
        if (Time.time > _noTouchTimer) {
            // The last GameOver's callback (ExitFight) is not this ad's.
            _interstitialAdCallback = null;
            ShowInterstitialAd();
            _noTouchTimer = Time.time + _NoTouchTimeToAd;
        }
    }

    /// <summary>
    /// Each pause shows the banner. The pause count is reset by each GameOver, so only pauses
    /// within one game add up toward the 3 to 5 threshold.
    /// </summary>
    public void FightPauseUIOpen() {
        ShowBannerAd();
        _pauseCounter++;
        if (_pauseCounter >= FactorPauseAd) {
            _interstitialAdCallback = null;
            ShowInterstitialAd();

            FactorPauseAd = UnityEngine.Random.Range(3, 6);
            _pauseCounter = 0;
        }
    }

    public void FightPauseUIClose() {
        HideBannerAd();
    }

    /// <summary>
    /// Every second self-quit shows an ad; this counter is never reset by GameOver.
    /// </summary>
    public void QuitFightByPlayerself() {
        _quitPlayerself++;
        if (_quitPlayerself >= FACTOR_QUIT) {
            _interstitialAdCallback = null;
            ShowInterstitialAd();
            _quitPlayerself = 0;
        }
    }

    /// <summary>
    /// When an interstitial is available, the current callback, possibly null, replaces
    /// AdsManager's close handler. Otherwise the callback runs at once, so game flow does not wait
    /// on an ad.
    /// </summary>
    public void ShowInterstitialAd() {
        if (AdsManager.Instance.IsAvailable(ADType.Interstitial, "default")) {
            AdsManager.Instance.OnInterstitiaClose = _interstitialAdCallback;
            AdsManager.Instance.ShowInterstitial();
        } else if (_interstitialAdCallback != null) {
            _interstitialAdCallback();
        }
    }

    public void SetOpenAD(bool open) {
        AdsManager.Instance.isOpenAd = open;
    }

    public void ShowBannerAd() {
        AdsManager.Instance.ShowBannerAd();
    }

    public void HideBannerAd() {
        AdsManager.Instance.HideBannerAd();
    }

    public void DestroyBannerAd() {
        AdsManager.Instance.DestroyBannerAd();
    }

// 关卡和单人模式需要激励广告

    public bool NeedIncentivizedAd(int scoreDelta) {
        // True for any margin of 2 or less, including ties and losses, e.g. -1 or 0.
        return scoreDelta <= 2;
    }

    /// <summary>
    /// The callback is kept here and the AdsManager hook points to IncentivizedAdCallback, so the
    /// reward runs only on a finished view.
    /// </summary>
    public void ShowIncentivizedAd(Action showedCallback) {
        _onIncentivizedAdClose = showedCallback;
        AdsManager.Instance.OnIncentivizedAdClose = IncentivizedAdCallback;
        AdsManager.Instance.ShowIncentivized();
    }

    /// <summary>
    /// The hook is removed after any close, finished or not, so a later rewarded ad must register
    /// again through ShowIncentivizedAd.
    /// </summary>
    private void IncentivizedAdCallback(bool finish) {
        if (finish && _onIncentivizedAdClose != null) {
            _onIncentivizedAdClose();
        }
        AdsManager.Instance.OnIncentivizedAdClose = null;
    }

}
