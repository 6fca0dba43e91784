/*
 * Caches the settings screen's widgets by fixed child paths under the root during OnInitialize,
 * after base setup, so SettingUI can bind its listeners. Each NoParticle, NoSound and NoShake
 * image is a child of its toggle button and marks the off state when enabled. Map is the image
 * showing the current ball skin, and Left, Right and Back are the navigation buttons. The screen
 * sits on the middle canvas layer.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class SettingUIBase : UICommonAnimation
{
    public Transform Tran_UIRoot;
    public UIButton Btn_Particle;
    public Image Img_Particle_NoParticle;
    public UIButton Btn_Sound;
    public Image Img_Sound_NoSound;
    public UIButton Btn_Shake;
    public Image Img_Shake_NoShake;
    public Image Img_Map;
    public UIButton Btn_Right;
    public UIButton Btn_Left;
    public UIButton Btn_Back;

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
        this.Img_Map = Tran_UIRoot.Find("Map").GetComponent<Image>();
        this.Btn_Right = Tran_UIRoot.Find("Right").GetComponent<UIButton>();
        this.Btn_Left = Tran_UIRoot.Find("Left").GetComponent<UIButton>();
        this.Btn_Back = Tran_UIRoot.Find("Back").GetComponent<UIButton>();
    }

    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Middle;
    }
}
