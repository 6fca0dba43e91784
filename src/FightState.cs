/*
 * State for a match: entering it clears every game UI, opens FightUI and tells FightManager that
 * the fight has started, and leaving it clears the UI again and signals FightExit.
 */
using Assets.Script.Common.StateMachine;
using Assets.Script.Common;
using UnityEngine;
using Fight;

public class FightState : State
{
    public new const string NAME = "FightState";

    public override void Enter()
    {
        Singleton<UIManager>.Instance.CloseAllGameUI();
        Singleton<UIManager>.Instance.ShowGameUI("FightUI");
        FightManager.Instance.ChangeGameState(EGameState.FightStart);
    }

    public override void Exit()
    {
        Singleton<UIManager>.Instance.CloseAllGameUI();
        FightManager.Instance.ChangeGameState(EGameState.FightExit);
    }
}
