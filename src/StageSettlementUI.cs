/*
 * Drives the end-of-stage result screen. OnShow takes both players' scores, picks the win or
 * loss visuals, staggers the star animations, and decides whether a timed revive button appears.
 * While that button is offered, the back, retry and next handlers first call ShowFailedAd and pass
 * themselves as the callback for AdController.GameOver. ShowFailedAd clears _showBackspaceBtn
 * first, so if that callback runs, it takes the normal path. Every button handler does nothing
 * while _starAnimating is set, and SetStar keeps that flag set for 0.8 seconds.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using Fight;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System.Collections.Generic;
using Achievement;

public class StageSettlementUI : StageSettlementUIBase
{
    public const string NAME = "StageSettlementUI";

    /// <summary>
    /// Three achievement slots found under Canvas1/AchieveObj in OnInitialize; ShowAchieve fills
    /// them by index.
    /// </summary>
    SettlementUI_AchieveItem[] settlementUI_AchieveItems = null;

    /// <summary>
    /// True while the revive button is offered. Only ShowBackspaceBtn sets it, and every exit
    /// handler checks it so that leaving the screen first goes through ShowFailedAd.
    /// </summary>
    bool _showBackspaceBtn = false;
    /// <summary>
    /// Countdown length in seconds. It is the duration of the slider tween and the value
    /// _backspaceBtnCountdownTimer is reset to whenever the button is shown.
    /// </summary>
    int _backspaceBtnCountdown = 30;
    int _backspaceBtnCountdownTimer = 30;
    Tweener _sliderTween = null;
    public Sprite grayStar;
    public Sprite lightStar;

    /// <summary>
    /// Per-star path for ShowStarAnim: element 0 is where the star starts and element 1 is where it
    /// moves to. Element 2 is not read by that method.
    /// </summary>
    public Vector2[] starPos1 = new Vector2[] { new Vector2(-117, 331), new Vector2(-117, 261), new Vector2(-73, 175) };
    public Vector2[] starPos2 = new Vector2[] { new Vector2(0, 360), new Vector2(0, 290), new Vector2(0, 175) };
    public Vector2[] starPos3 = new Vector2[] { new Vector2(117, 331), new Vector2(117, 261), new Vector2(73, 175) };

    public Image[] Stars = null;
    /// <summary>
    /// Set by SetStar and cleared 0.8 seconds later by a scheduled timer. Clicks are ignored until
    /// then.
    /// </summary>
    bool _starAnimating = false;

    /// <summary>
    /// Called once from OnInitialize, after the base class has resolved the button references.
    /// </summary>
    void BindingBtnEvent()
    {
        Btn_Back.onClick.AddListener(BtnEvnt_Back);
        Btn_Again.onClick.AddListener(BtnEvnt_Again);
        Btn_Next.onClick.AddListener(BtnEvnt_Next);
        Btn_NewLife.onClick.AddListener(BtnEvnt_NewLife);
    }

    void BtnEvnt_Back()
    {
        if (_starAnimating)
        {
            return;
        }

        // With a revive pending, the click shows the failed ad instead and hands this handler over
        // as the callback.
        if (_showBackspaceBtn)
        {
            ShowFailedAd(BtnEvnt_Back);
            return;
        }

        Singleton<FightManager>.Instance.StageRecoverLife(false);
        Singleton<FightManager>.Instance.ExitFight();
    }

    void BtnEvnt_Again()
    {
        if (_starAnimating)
        {
            return;
        }

        if (_showBackspaceBtn)
        {
            ShowFailedAd(BtnEvnt_Again);
            return;
        }

        Singleton<FightManager>.Instance.StageRecoverLife(false);
        // The screen is closed before the state changes to FightStart, which replays the same
        // level.
        Singleton<UIManager>.Instance.CloseGameUI(NAME);
        Singleton<FightManager>.Instance.ChangeGameState(EGameState.FightStart);
    }

    void BtnEvnt_Next()
    {
        if (_starAnimating)
        {
            return;
        }

        if (_showBackspaceBtn)
        {
            ShowFailedAd(BtnEvnt_Next);
            return;
        }

        Singleton<FightManager>.Instance.StageRecoverLife(false);
        // The next stage is the current id plus one, e.g. 7 becomes 8. If
        // FightCommon.IsLevelUnlock rejects it, the click only declines the revive and stays on
        // this screen.
        uint _nextID = Singleton<FightManager>.Instance.CurLevelID + 1;
        if (FightCommon.IsLevelUnlock(_nextID))
        {
            Singleton<FightManager>.Instance.CurLevelID = _nextID;
            MonoSingleton<Main>.Instance.ChangeState("FightState");
        }
    }

    void BtnEvnt_NewLife()
    {
        BackspaceBtnClick();
    }


    /// <summary>
    /// The base call runs first because it fills Img_Star1–3 and Tran_UIRoot. The lit and gray
    /// sprites are then taken from Star1 and Star3 as laid out in the scene, replacing whatever was
    /// assigned in the inspector.
    /// </summary>
    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();

        Stars = new Image[] { Img_Star1, Img_Star2, Img_Star3 };
        settlementUI_AchieveItems = new SettlementUI_AchieveItem[] { Tran_UIRoot.Find("Canvas1/AchieveObj/AchieveItem1").GetComponent<SettlementUI_AchieveItem>(),
                                                                      Tran_UIRoot.Find("Canvas1/AchieveObj/AchieveItem2").GetComponent<SettlementUI_AchieveItem>(),
                                                                      Tran_UIRoot.Find("Canvas1/AchieveObj/AchieveItem3").GetComponent<SettlementUI_AchieveItem>()};

        lightStar = Img_Star1.sprite;
        grayStar = Img_Star3.sprite;
    }

    protected override void OnShow(params object[] paras)
    {
        // paras[0] is player one's score and paras[1] the computer's. Both must be boxed ints, or
        // the casts throw.
        int _score = (int)paras[0];
        int _aiScore = (int)paras[1];
        // Only a strictly higher score counts as a win. For example, 100 against 100 shows the
        // failed title, no stars and no next button.
        if (_score > _aiScore)
        {
            SetWinObjs(true);
            SetStar(FightCommon.GetStarByScore(_score, _aiScore));
        }
        else
        {
            SetWinObjs(false);
        }

        // The delta is positive on a loss, e.g. 80 against 100 gives 20. A tie gives 0 and reports
        // GameOver with true.
        CheckShowFailedAd(_aiScore - _score);

        Txt_LevelID.text = string.Format("STAGE  {0}", FightCommon.GetLevelNum(Singleton<FightManager>.Instance.CurLevelID));
        Txt_Score.text = string.Format("{0} : {1}", _score, _aiScore);
        SetBtn(_score > _aiScore);
        ShowAchieve();
        MonoSingleton<AdController>.Instance.ShowBannerAd();
    }

    protected override void OnClose()
    {
        MonoSingleton<AdController>.Instance.HideBannerAd();
        base.OnClose();
    }

    public void CheckShowFailedAd(int scoreDelta)
    {
        // A set RecoverLife flag suppresses the revive offer and is consumed here, so the next
        // settlement is judged normally.
        if (Singleton<FightManager>.Instance.RecoverLife)
        {
            ShowBackspaceBtn(false);
            Singleton<FightManager>.Instance.RecoverLife = false;
            return;
        }

        if (scoreDelta > 0)
        {
            bool needInventivizedAd = MonoSingleton<AdController>.Instance.NeedIncentivizedAd(scoreDelta);
            ShowBackspaceBtn(needInventivizedAd);
            if (!needInventivizedAd)
            {
                MonoSingleton<AdController>.Instance.GameOver(EGameType.Stage, false);
            }
        }
        else
        {
            ShowBackspaceBtn(false);
            MonoSingleton<AdController>.Instance.GameOver(EGameType.Stage, true);
        }
    }

    /// <summary>
    /// Hiding the button first kills the countdown tween without completing it, so its OnComplete
    /// cannot fire ShowFailedAd while the rewarded ad plays.
    /// </summary>
    void BackspaceBtnClick()
    {
        MonoSingleton<GameAnalyticsManager>.Instance.ClickRevivalADBtn();
        ShowBackspaceBtn(false);

        // Only once the ad's callback runs does the screen close and the fight resume with the
        // revive.
        MonoSingleton<AdController>.Instance.ShowIncentivizedAd(() =>
        {
            Singleton<UIManager>.Instance.CloseGameUI(NAME);
            Singleton<FightManager>.Instance.StageRecoverLife(true);
        });
    }

    public void ShowFailedAd(System.Action callback = null)
    {
        ShowBackspaceBtn(false);
        MonoSingleton<AdController>.Instance.GameOver(EGameType.Stage, false, callback);
    }

    /// <summary>
    /// Each call counts down one tick. At zero it unregisters itself from the Scheduler and shows
    /// the failed ad.
    /// </summary>
    public void BackspaceBtnCountdown()
    {
        _backspaceBtnCountdownTimer--;
        SetCounterTxt();
        if (_backspaceBtnCountdownTimer <= 0)
        {
            Scheduler.Instance.RemoveTimer(BackspaceBtnCountdown);
            ShowFailedAd();
        }
    }

    void SetCounterTxt()
    {

    }

    /// <summary>
    /// Any running slider tween is killed without completing. Hiding the button therefore never
    /// triggers its OnComplete, and showing it again starts a fresh countdown.
    /// </summary>
    void ShowBackspaceBtn(bool show)
    {
        _showBackspaceBtn = show;

        if (_sliderTween != null)
        {
            _sliderTween.Kill(false);
        }

        if (show)
        {
            _backspaceBtnCountdownTimer = _backspaceBtnCountdown;
            Btn_NewLife.gameObject.SetActive(true);
            MonoSingleton<GameAnalyticsManager>.Instance.ShowRevivalADBtn();
            // The slider drains from 1 to 0 over _backspaceBtnCountdown seconds. Reaching 0 calls
            // ShowFailedAd, which hides the button.
            Sld_NewLife_CountDown.value = 1;
            _sliderTween = Sld_NewLife_CountDown.DOValue(0, _backspaceBtnCountdown).OnComplete(() =>
            {
                ShowFailedAd();
            });
        }
        else
        {
            Btn_NewLife.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// num is clamped below at 0 and must not exceed 3, the length of Stars. For example, num 2
    /// lights stars 0 and 1 and grays star 2. All three stars are hidden here and re-enabled by
    /// their animations, so the gray stars animate in too.
    /// </summary>
    public void SetStar(int num)
    {
        if (num < 0)
        {
            num = 0;
        }

        for (int i = 0; i < num; i++)
        {
            Stars[i].sprite = lightStar;
            Stars[i].enabled = false;
        }
        for (int i = num; i < 3; i++)
        {
            Stars[i].sprite = grayStar;
            Stars[i].enabled = false;
        }

        _starAnimating = true;
        Show1();
        // Stars start at 0, 0.2 and 0.4 seconds. Each move lasts 0.3 seconds, so the last one ends
        // at 0.7 seconds, before the flag clears at 0.8.
        Scheduler.Instance.AddTimer(0.2f, false, Show2);
        Scheduler.Instance.AddTimer(0.4f, false, Show3);
        Scheduler.Instance.AddTimer(0.8f, false, () =>
        {
            _starAnimating = false;
        });
    }

    public void Show1()
    {
        ShowStarAnim(Stars[0], starPos1);
    }

    public void Show2()
    {

        ShowStarAnim(Stars[1], starPos2);
    }

    public void Show3()
    {

        ShowStarAnim(Stars[2], starPos3);
    }


    /// <summary>
    /// The star starts transparent at three times its size at pos[0]. It fades in over 0.1 seconds
    /// while moving to pos[1] and shrinking to normal size over 0.3 seconds with InCirc easing,
    /// which starts slowly and finishes fast.
    /// </summary>
    public void ShowStarAnim(Image star, Vector2[] pos)
    {

        star.enabled = true;
        RectTransform _rt = star.rectTransform;
        star.color = new Color(1, 1, 1, 0);
        star.DOFade(1, 0.1f);
        float time = 0.3f;

        _rt.anchoredPosition = pos[0];
        _rt.localScale = Vector3.one * 3;
        _rt.DOLocalMove(pos[1], time).SetEase(Ease.InCirc);
        _rt.DOScale(1, time).SetEase(Ease.InCirc);
    }

    /// <summary>
    /// Loaded lazily from ConfigManager on the first call. 0 means it has not been read yet.
    /// </summary>
    uint maxLV;
    public void SetBtn(bool win)
    {
        if (maxLV == 0)
        {
            maxLV = Singleton<ConfigManager>.Instance.LevelData.MaxStageID;
        }
        // On the last stage or beyond, Next stays hidden even after a win.
        if (Singleton<FightManager>.Instance.CurLevelID >= maxLV)
        {
            Btn_Next.gameObject.SetActive(false);
            return;
        }
        Btn_Next.gameObject.SetActive(win);
    }

    public void SetWinObjs(bool win)
    {
        Gobj_Star.SetActive(win);
        Gobj_SucceedTitle.SetActive(win);
        Gobj_FailedTitle.SetActive(!win);
        Gobj_SucceedBG.SetActive(win);
        Gobj_WinEffect.SetActive(win);
    }
    
    /// <summary>
    /// Shows at most the first three entries of CurFightShowList. Extra entries are ignored and
    /// slots without an entry are hidden.
    /// </summary>
    public void ShowAchieve()
    {
        List<AchievementInfo> _showList = Singleton<AchieveManager>.Instance.CurFightShowList;
        for (int i = 0; i < 3; i++)
        {
            if (i < _showList.Count)
            {
                settlementUI_AchieveItems[i].gameObject.SetActive(true);
                settlementUI_AchieveItems[i].InitItem(_showList[i]);
            }
            else
            {
                settlementUI_AchieveItems[i].gameObject.SetActive(false);
            }
        }
    }

    static System.Action dl;
}
