/*
 * Looks up the pause panel's buttons and their overlay icons by fixed child paths under the root
 * during OnInitialize, after base initialisation, so PauseUI can bind listeners and toggle the
 * icons. Each NoParticle, NoSound and NoShake image sits under its button, and its enabled state
 * is what marks that setting as off. GetUICanvas puts the panel on the top canvas layer.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class PauseUIBase : UICommonAnimation
{
    public Transform Tran_UIRoot;
    public UIButton Btn_Particle;
    public Image Img_Particle_NoParticle;
    public UIButton Btn_Sound;
    public Image Img_Sound_NoSound;
    public UIButton Btn_Shake;
    public Image Img_Shake_NoShake;
    public UIButton Btn_Continue;
    public UIButton Btn_Quit;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        this.Tran_UIRoot = uiRoot;
        this.Btn_Particle = Tran_UIRoot.Find("Particle").GetComponent<UIButton>();
        this.Img_Particle_NoParticle = Tran_UIRoot.Find("Particle/NoParticle").GetComponent<Image>();
        this.Btn_Sound = Tran_UIRoot.Find("Sound").GetComponent<UIButton>();
        this.Img_Sound_NoSound = Tran_UIRoot.Find("Sound/NoSound").GetComponent<Image>();
        this.Btn_Shake = Tran_UIRoot.Find("Shake").GetComponent<UIButton>();
        this.Img_Shake_NoShake = Tran_UIRoot.Find("Shake/NoShake").GetComponent<Image>();
        this.Btn_Continue = Tran_UIRoot.Find("Continue").GetComponent<UIButton>();
        this.Btn_Quit = Tran_UIRoot.Find("Quit").GetComponent<UIButton>();
    }

    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Top;
    }
}
