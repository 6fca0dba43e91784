/*
 * Resolves the welcome screen's buy, free-play and like buttons and its version text by child name
 * directly under the UI root, after the animated base class initialises. The fields are only valid
 * once OnInitialize has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class WelcomeUIBase : UICommonAnimation
{
    //Script generate.

    

    public Transform Tran_UIRoot;

	public UIButton Btn_BuyFull;

	public UIButton Btn_PlayFree;

	public Text Txt_GameVersion;

	public UIButton Btn_Like;

	protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        this.Tran_UIRoot = uiRoot;

		Btn_BuyFull = this.Tran_UIRoot.Find("BuyFull").GetComponent<UIButton>();
		Btn_PlayFree = this.Tran_UIRoot.Find("PlayFree").GetComponent<UIButton>();
		Txt_GameVersion = this.Tran_UIRoot.Find("GameVersion").GetComponent<Text>();
		Btn_Like = this.Tran_UIRoot.Find("Like").GetComponent<UIButton>();
	}
    /// <summary>
    /// Places the welcome screen on the Bottom canvas layer.
    /// </summary>
    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Bottom;
    }

    //Script generate end.

}
