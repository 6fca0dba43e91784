/*
 * Binds the test screen's background, two buttons and title under the UI root and puts the screen
 * on the bottom canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestUIBase : UIBase
{
	public Transform Tran_UIRoot;
    public Image Img_BG;
    public UIButton Btn_Click1;
	public UIButton Btn_Click2;
	public Text Txt_Title;

	protected override void OnInitialize(UnityEngine.Transform uiRoot)
	{
		base.OnInitialize(uiRoot);
		Tran_UIRoot = uiRoot;
		Img_BG = Tran_UIRoot.Find("BG").GetComponent<Image>();
		Btn_Click1 = Tran_UIRoot.Find ("Click1").GetComponent<UIButton>();
		Btn_Click2 = Tran_UIRoot.Find ("Click2").GetComponent<UIButton>();
		Txt_Title = Tran_UIRoot.Find ("Title").GetComponent<Text> ();
	}

	public override EUICanvas GetUICanvas()
	{
		// Bottom canvas, so screens on higher canvases draw over it.
		return EUICanvas.Bottom;
	}
}
