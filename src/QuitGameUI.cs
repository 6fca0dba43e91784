/*
 * Confirmation box for leaving the game. Continue only closes this box and Quit calls
 * Main.QuitGame. Listeners are bound once, after the base class has found the buttons.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class QuitGameUI : QuitGameUIBase
{
    public const string NAME = "QuitGameUI";

    private void BindingBtnEvent()
    {
        Btn_Continue.onClick.AddListener(BtnEvnt_Continue);
		Btn_Quit.onClick.AddListener(BtnEvnt_Quit);
    }

    private void BtnEvnt_Continue()
    {
		UIManager.Instance.CloseGameUI(NAME);
    }

    private void BtnEvnt_Quit()
    {
		Main.Instance.QuitGame();
    }
    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();
    }
}
