using Assets.Script.Common.StateMachine;
using Assets.Script.Common;
using UnityEngine;

/// <summary>
/// Main menu state: it makes sure the background UI is showing, opens either the level select or
/// the menu UI, and keeps the banner ad shown while it is active, hiding it on exit.
/// </summary>
public class MenuState : State
{
    public new const string NAME = "MenuState";
    public static bool OpenLevelUI = false;//当从选关界面进入主界面时为true

    public override void Enter()
    {
        if (!Singleton<UIManager>.Instance.IsTheUIShowing("BGUI"))
            Singleton<UIManager>.Instance.ShowGameUI("BGUI");

        if(OpenLevelUI)
        {
            Singleton<UIManager>.Instance.ShowGameUI("LevelUI");
            // The flag is cleared after use, so it affects only the next entry after it is set.
            OpenLevelUI = false;
        }
        else
        {
            Singleton<UIManager>.Instance.ShowGameUI("MenuUI", true);
        }

        AdController.Instance.ShowBannerAd();
    }

    public override void Exit()
    {
        AdController.Instance.HideBannerAd();
    }
}
