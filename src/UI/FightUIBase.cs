using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the match HUD widgets, found by path under the UI root.
/// </summary>
public class FightUIBase : UIBase
{
    public Transform Tran_UIRoot;
    public UIButton Btn_Pause;
    public Text Txt_Score1;
    public Text Txt_Score2;
    public FightUI_TimerAnim Anim_Timer1;
    public FightUI_TimerAnim Anim_Timer2;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        this.Tran_UIRoot = uiRoot;
        this.Btn_Pause = Tran_UIRoot.Find("Pause").GetComponent<UIButton>();
        this.Txt_Score1 = Tran_UIRoot.Find("Score1").GetComponent<Text>();
        this.Txt_Score2 = Tran_UIRoot.Find("Score2").GetComponent<Text>();
        this.Anim_Timer1 = Tran_UIRoot.Find("Timer1").GetComponent<FightUI_TimerAnim>();
        this.Anim_Timer2 = Tran_UIRoot.Find("Timer2").GetComponent<FightUI_TimerAnim>();
    }

    /// <summary>
    /// Bottom canvas, under the pause and settlement screens.
    /// </summary>
    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Bottom;
    }
}
