/*
 * Settings screen reached from the menu. Its particle, sound and shake toggles work like those of
 * the pause panel: each stores the new value in ShakePhone or SoundManager and redraws its "no"
 * icon from the stored state. Left and Right cycle through a fixed list of ball skins, save the
 * choice through SkinManager, report it to analytics and redraw the preview image. OnShow points
 * the shared back button at the same handler as Back, then syncs every icon and the preview.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Fight;

public class SettingUI : SettingUIBase
{
    public const string NAME = "SettingUI";

    private void BindingBtnEvent()
    {
        Btn_Particle.onClick.AddListener(BtnEvnt_Particle);
        Btn_Sound.onClick.AddListener(BtnEvnt_Sound);
        Btn_Shake.onClick.AddListener(BtnEvnt_Shake);
        Btn_Right.onClick.AddListener(BtnEvnt_Right);
        Btn_Left.onClick.AddListener(BtnEvnt_Left);
        Btn_Back.onClick.AddListener(BtnEvnt_Back);
    }

    private void BtnEvnt_Particle()
    {
		ShakePhone.Instance.SetNeedParticle(Img_Particle_NoParticle.enabled);
        this.SetParticleBtn();
    }

    private void BtnEvnt_Sound()
    {
        MonoSingleton<SoundManager>.Instance.SetMusicMute(!Img_Sound_NoSound.enabled);
        MonoSingleton<SoundManager>.Instance.SetSoundMute(!Img_Sound_NoSound.enabled);
        this.SetSoundBtn();
    }

    private void BtnEvnt_Shake()
    {
		ShakePhone.Instance.SetNeedShake(Img_Shake_NoShake.enabled);
        this.SetShakeBtn();
    }

    private void BtnEvnt_Right()
    {
        ChangeBallSkin(1);
    }

    private void BtnEvnt_Left()
    {
        ChangeBallSkin(-1);
    }

    static readonly string[] BallSkins = { "qiu1", "qiu2", "qiu3" };

    private void ChangeBallSkin(int step)
    {
        // Wraps around the list. With step -1 at index 0, (0 - 1 + 3) % 3 = 2 selects the last
        // skin; with step 1 at index 2, (2 + 1 + 3) % 3 = 0. If the stored name is not in the
        // list, IndexOf gives -1, so Right picks index 0 and Left picks (-1 - 1 + 3) % 3 = 1.
        int i = (System.Array.IndexOf(BallSkins, SkinManager.Instance.BallSpriteName) + step + BallSkins.Length) % BallSkins.Length;
        SkinManager.Instance.SaveBallSkin(BallSkins[i]);
        GameAnalyticsManager.Instance.ChangePuck(BallSkins[i]);
        SetBallSkin();
    }

    private void SetBallSkin()
    {
        Img_Map.sprite = ResourceManager.Instance.LoadSprite(SkinManager.Instance.BallSpriteName);
    }

    private void BtnEvnt_Back()
    {
		UIManager.Instance.CloseGameUI(NAME, () => {
			UIManager.Instance.ShowGameUI("MenuUI");
		});
    }

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        // Pointing the shared back button at the same handler as Back makes both return to MenuUI
        // after this screen closes.
        BGUI.backBtnEvnt = BtnEvnt_Back;
        this.SetSoundBtn();
        this.SetShakeBtn();
        this.SetParticleBtn();
        this.SetBallSkin();
    }

    private void SetSoundBtn()
    {
        this.Img_Sound_NoSound.enabled = MonoSingleton<SoundManager>.Instance.IsMute();
    }

    private void SetShakeBtn()
    {
		this.Img_Shake_NoShake.enabled = !ShakePhone.Instance.NeedShake;
    }

	private void SetParticleBtn()
	{
		this.Img_Particle_NoParticle.enabled = !ShakePhone.Instance.NeedParticle;
	}
}
