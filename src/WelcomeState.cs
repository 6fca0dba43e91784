using Assets.Script.Common.StateMachine;
using Assets.Script.Common;
using UnityEngine;

/// <summary>
/// Welcome screen state: entering it shows the background and WelcomeUI, and leaving it closes only
/// WelcomeUI, so the background stays up for the next state.
/// </summary>
public class WelcomeState : State
{
    public new const string NAME = "WelcomeState";

    public override void Enter()
    {
        Singleton<UIManager>.Instance.ShowGameUI("BGUI");
        Singleton<UIManager>.Instance.ShowGameUI("WelcomeUI");
    }

    public override void Exit()
    {
        Singleton<UIManager>.Instance.CloseGameUI("WelcomeUI");
    }
}
