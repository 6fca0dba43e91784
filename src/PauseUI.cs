/*
 * Runs the in-fight pause panel. OnShow syncs the three toggle icons from SoundManager and
 * ShakePhone and tells AdController that the panel opened. Each toggle handler takes the current
 * visibility of its "no" icon as the new setting, then redraws the icon from the manager. Continue
 * notifies the ad controller, closes the panel and unpauses the fight; Quit exits the fight and
 * then notifies the ad controller.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Fight;

public class PauseUI : PauseUIBase
{
    public const string NAME = "PauseUI";

    private void BindingBtnEvent()
    {
        Btn_Particle.onClick.AddListener(BtnEvnt_Particle);
        Btn_Sound.onClick.AddListener(BtnEvnt_Sound);
        Btn_Shake.onClick.AddListener(BtnEvnt_Shake);
        Btn_Continue.onClick.AddListener(BtnEvnt_Continue);
        Btn_Quit.onClick.AddListener(BtnEvnt_Quit);
    }

    private void BtnEvnt_Particle()
    {
		// A visible NoParticle icon means particles are off, so its enabled state is the new
		// value: a visible icon turns particles on.
		ShakePhone.Instance.SetNeedParticle(Img_Particle_NoParticle.enabled);
        this.SetParticleBtn();
    }

    private void BtnEvnt_Sound()
    {
        // Unmute when the NoSound icon is showing and mute otherwise. Both channels read the icon
        // before SetSoundBtn changes it, so they always get the same value.
        MonoSingleton<SoundManager>.Instance.SetMusicMute(!Img_Sound_NoSound.enabled);
        MonoSingleton<SoundManager>.Instance.SetSoundMute(!Img_Sound_NoSound.enabled);
        this.SetSoundBtn();
    }

    private void BtnEvnt_Shake()
    {
		ShakePhone.Instance.SetNeedShake(Img_Shake_NoShake.enabled);
        this.SetShakeBtn();
    }

    private void BtnEvnt_Continue()
    {
		MonoSingleton<AdController>.Instance.FightPauseUIClose();
        UIManager.Instance.CloseGameUI(NAME);
        FightManager.Instance.PauseGame(false);
    }

    private void BtnEvnt_Quit()
    {
		FightManager.Instance.ExitFight();
		MonoSingleton<AdController>.Instance.QuitFightByPlayerself();
    }
    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        this.SetSoundBtn();
        this.SetShakeBtn();
        this.SetParticleBtn();
		MonoSingleton<AdController>.Instance.FightPauseUIOpen();
    }

    private void SetSoundBtn()
    {
        if (MonoSingleton<SoundManager>.Instance.IsMute())
        {
            this.Img_Sound_NoSound.enabled = true;
        }
        else
        {
            this.Img_Sound_NoSound.enabled = false;
        }
    }

    private void SetShakeBtn()
    {
		this.Img_Shake_NoShake.enabled = !ShakePhone.Instance.NeedShake;
    }

	private void SetParticleBtn()
	{
		this.Img_Particle_NoParticle.enabled = !ShakePhone.Instance.NeedParticle;
	}

	protected override void DoShowAnimation ()
	{
		// The panel appears at full opacity at once instead of running the base show animation.
		uiCanvas.alpha = 1;
	}
}
