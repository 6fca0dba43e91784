/*
 * Drives the main menu. Each navigation button closes this panel by NAME and opens the next panel
 * or switches the game state in the close callback, so the next screen appears only after the menu
 * has finished closing. Two sliders act as on/off switches for sound and particles. Their click
 * handlers flip a 0-or-1 target, push it to SoundManager or ShakePhone, then re-read the manager
 * so the slider animates to the stored setting. OnShow records whether the menu was reached from
 * the welcome screen, and DoShowAnimation uses that flag to show the line and delay the base show
 * animation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Fight;

public class MenuUI : MenuUIBase
{
    public const string NAME = "MenuUI";

    private bool isFromWelcomeUI = false; //是否从WelcomeUI到这里的，是的话要显示line
    /// <summary>
    /// Slider targets for sound and particles, kept at 0 or 1, with anything above 0.5 read as on;
    /// each is rewritten from its manager whenever its slider is refreshed.
    /// </summary>
    private float soundToValue;
    private float effectToValue;

    private void BindingBtnEvent()
    {
		Btn_SinglePlay.onClick.AddListener (BtnEvnt_SinglePlay);
		Btn_MultiPlay.onClick.AddListener (BtnEvnt_MultiPlay);
		Btn_Setting.onClick.AddListener (BtnEvnt_Setting);
		Btn_MoreApp.onClick.AddListener (BtnEvnt_MoreApp);
		Btn_About.onClick.AddListener (BtnEvnt_About);
		Btn_Effect.onClick.AddListener (BtnEvnt_Particle);
		Btn_Volume.onClick.AddListener (BtnEvnt_Sound);
		Btn_Stage.onClick.AddListener (BtnEvnt_Stage);
		Btn_Achievement.onClick.AddListener (BtnEvnt_Achievement);
    }

	private void BtnEvnt_Achievement()
	{
        GameAnalyticsManager.Instance.OpenAchievement();
		UIManager.Instance.CloseGameUI( NAME, () => {
			UIManager.Instance.ShowGameUI("AchievementUI");
		});
	}


    private void BtnEvnt_SinglePlay()
    {
		UIManager.Instance.CloseGameUI( NAME, () => {
			UIManager.Instance.ShowGameUI("DifficultyUI");
		});
    }

	private void BtnEvnt_MultiPlay()
	{
		// Multiplayer sets the game type and starts at level 101, then enters FightState only
		// after the menu has closed.
		FightManager.Instance.SetGameType(EGameType.Multi);
		FightManager.Instance.CurLevelID = 101;
        GameAnalyticsManager.Instance.PlayWithOther();
		UIManager.Instance.CloseGameUI( NAME, () => 
		{
			Main.Instance.ChangeState("FightState");
		});
	}

	private void BtnEvnt_Setting()
	{
        GameAnalyticsManager.Instance.OpenChangePuck();
		UIManager.Instance.CloseGameUI( NAME, ()=>{
            UIManager.Instance.ShowGameUI("SettingUI");
		});
	}

	private void BtnEvnt_Stage()
	{
        GameAnalyticsManager.Instance.ClickStageBtn();
		UIManager.Instance.CloseGameUI( NAME, ()=>{
			UIManager.Instance.ShowGameUI("LevelUI");
		});
	}

	private void BtnEvnt_MoreApp()
	{

	}

	private void BtnEvnt_About()
	{
	}

	private void BtnEvnt_Particle()
	{
		// Flip between 0 and 1: for example, 1 becomes 0 and particles are turned off, then
		// SetEffecBtn reads the stored flag back and animates the slider to it.
		if(effectToValue > 0.5f)
		{
			effectToValue = 0f;
		}
		else
		{
			effectToValue = 1f;
		}

		ShakePhone.Instance.SetNeedParticle (effectToValue > 0.5f);
		SetEffecBtn();
	}

    private void BtnEvnt_Sound()
	{
		if(soundToValue > 0.5f)
        {
            soundToValue = 0f;
        }
        else
		{
            soundToValue = 1f;
		}
        // A target below 0.5 mutes music and sound effects together, so this one slider controls
        // both channels.
        MonoSingleton<SoundManager>.Instance.SetMusicMute(soundToValue < 0.5f);
        MonoSingleton<SoundManager>.Instance.SetSoundMute(soundToValue < 0.5f);
        this.SetSoundBtn();
    }

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        this.BindingBtnEvent();
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        // When a parameter is given, paras[0] must be a bool. With no parameters the flag resets
        // to false, so a value from an earlier show does not carry over.
        if (paras.Length > 0)
        {
            isFromWelcomeUI = (bool)paras[0];
        }
        else
        {
            isFromWelcomeUI = false;
        }
        // Rebound on every show so the shared back button closes this menu and returns to
        // WelcomeState.
        BGUI.backBtnEvnt = () => {
            UIManager.Instance.CloseGameUI(NAME, () => {
                Main.Instance.ChangeState("WelcomeState");
            });
        };

        SetSoundBtn();
		SetEffecBtn();
    }

	private void SetSoundBtn()
	{
		// A muted reading gives 0, otherwise 1, and a 0.1 s DOTween tween moves the slider there.
		soundToValue = MonoSingleton<SoundManager>.Instance.IsMute() ? 0 : 1;
		Sld_sVolume.DOValue(soundToValue, 0.1f);
    }

	private void SetEffecBtn()
	{
		effectToValue = ShakePhone.Instance.NeedParticle ? 1 : 0;
		Sld_sEffect.DOValue(effectToValue, 0.1f);
	}

	protected override void DoShowAnimation ()
	{
		// Starting pose for the show animation: the button background is squashed to zero height
		// and the centre group made fully transparent.
		Gobj_BtnBG.transform.localScale = new Vector3(1, 0, 1);
		centerGroup.alpha = 0;
		if(isFromWelcomeUI)
		{
            Gobj_Line.SetActive(true);
            // Arriving from the welcome screen shows the line and starts the base animation only
            // after a 0.2 s timer.
            Scheduler.Instance.AddTimer(0.2f, false, () =>
                {
                    base.DoShowAnimation();
                }
            );
		}
		else
		{
			base.DoShowAnimation ();
		}
	}

	protected override void OnClose ()
	{
		base.OnClose ();
		// Hide the line on close so it appears again only when a later show comes from the welcome
		// screen.
		Gobj_Line.SetActive (false);
	}
}
