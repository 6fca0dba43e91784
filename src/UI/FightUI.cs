/*
 * Keeps the match HUD in step with fight messages. It registers for score, prop-timer and freeze
 * messages and sends each one either to the score texts or to the countdown of the player it
 * names. Showing the HUD zeroes both scores and closes both countdowns. The pause button pauses
 * the fight before it opens the pause screen.
 */
using System.Collections.Generic;
using UnityEngine;
using Fight;

/// <summary>
/// Match HUD: both scores, the pause button and a prop countdown per player.
/// </summary>
public class FightUI : FightUIBase
{
    public const string NAME = "FightUI";

    public override List<uint> NotificationRegister()
    {
        return new List<uint> { (uint)MsgIDDefine.FightScoreChange, (uint)MsgIDDefine.FightPropTimer, (uint)MsgIDDefine.FightPlayerFreeze };
    }

    public override void NotificationHandle(uint msgID, params object[] content)
    {
        switch (msgID)
        {
            case (uint)MsgIDDefine.FightScoreChange:
                // The payload is player one's score, then player two's, unboxed as int; a payload
                // of any other type throws InvalidCastException here.
                SetScore((int)content[0], (int)content[1]);
                break;
            case (uint)MsgIDDefine.FightPropTimer:
                GetTimer((EPlayerIndex)content[0]).ShowAnim((float)content[1]);
                break;
            case (uint)MsgIDDefine.FightPlayerFreeze:
                // The freeze end closes the countdown; its start is shown through FightPropTimer.
                if (!(bool)content[1])
                {
                    GetTimer((EPlayerIndex)content[0]).CloseAnim();
                }
                break;
        }
    }

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        Btn_Pause.onClick.AddListener(BtnEvnt_Pause);
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        SetScore(0, 0);
        Anim_Timer1.CloseAnim();
        Anim_Timer2.CloseAnim();
    }

    private void BtnEvnt_Pause()
    {
        FightManager.Instance.PauseGame(true);
        UIManager.Instance.ShowGameUI("PauseUI");
    }

    private void SetScore(int score1, int score2)
    {
        Txt_Score1.text = score1.ToString();
        Txt_Score2.text = score2.ToString();
    }

    private FightUI_TimerAnim GetTimer(EPlayerIndex index)
    {
        // Any index other than One selects the second timer.
        return index == EPlayerIndex.One ? Anim_Timer1 : Anim_Timer2;
    }
}
