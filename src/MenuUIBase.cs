/*
 * Holds references to every widget of the menu prefab and fills them in OnInitialize by looking up
 * fixed child paths under the given root, most of them under Center. MenuUI binds its button
 * listeners to these fields, which is why its OnInitialize calls this base first. If a path is
 * missing from the prefab, Find returns null and the member access after it throws during
 * initialisation. GetUICanvas places the menu on the middle canvas layer.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class MenuUIBase : UIComAnimEye
{
	public Transform Tran_UIRoot;
	public GameObject Gobj_Line;
	public GameObject Gobj_BtnBG;
	public GameObject Gobj_Center;
	public Text Txt_Tip1;
	public Slider Sld_sVolume;
	public Slider Sld_sEffect;
	public UIButton Btn_Volume;
	public UIButton Btn_Effect;
	public Text Txt_Tip2;
	public UIButton Btn_SinglePlay;
	public Text Txt_SinglePlay_Text;
	public UIButton Btn_MultiPlay;
	public Text Txt_MultiPlay_Text;
	public UIButton Btn_Setting;
	public Text Txt_Setting_Text;
	public UIButton Btn_Stage;
	public Text Txt_Stage_Text;
	public UIButton Btn_MoreApp;
	public UIButton Btn_About;
	public UIButton Btn_Achievement;

	protected override void OnInitialize (Transform uiRoot)
	{
		// Base setup runs first, then the root is stored so every lookup below is relative to it.
		base.OnInitialize (uiRoot);
		this.Tran_UIRoot = uiRoot;
		this.Gobj_Line = Tran_UIRoot.Find("Line").gameObject;
		this.Gobj_BtnBG = Tran_UIRoot.Find("BtnBG").gameObject;
		this.Gobj_Center = Tran_UIRoot.Find("Center").gameObject;
		this.Txt_Tip1 = Tran_UIRoot.Find("Center/Tip1").GetComponent<Text>();
		this.Sld_sVolume = Tran_UIRoot.Find("Center/sVolume").GetComponent<Slider>();
		this.Sld_sEffect = Tran_UIRoot.Find("Center/sEffect").GetComponent<Slider>();
		this.Btn_Volume = Tran_UIRoot.Find("Center/Volume").GetComponent<UIButton>();
		this.Btn_Effect = Tran_UIRoot.Find("Center/Effect").GetComponent<UIButton>();
		this.Txt_Tip2 = Tran_UIRoot.Find("Center/Tip2").GetComponent<Text>();
		this.Btn_SinglePlay = Tran_UIRoot.Find("Center/SinglePlay").GetComponent<UIButton>();
		this.Txt_SinglePlay_Text = Tran_UIRoot.Find("Center/SinglePlay/Text").GetComponent<Text>();
		this.Btn_MultiPlay = Tran_UIRoot.Find("Center/MultiPlay").GetComponent<UIButton>();
		this.Txt_MultiPlay_Text = Tran_UIRoot.Find("Center/MultiPlay/Text").GetComponent<Text>();
		this.Btn_Setting = Tran_UIRoot.Find("Center/Setting").GetComponent<UIButton>();
		this.Txt_Setting_Text = Tran_UIRoot.Find("Center/Setting/Text").GetComponent<Text>();
		this.Btn_Stage = Tran_UIRoot.Find("Center/Stage").GetComponent<UIButton>();
		this.Txt_Stage_Text = Tran_UIRoot.Find("Center/Stage/Text").GetComponent<Text>();
		this.Btn_MoreApp = Tran_UIRoot.Find("Center/MoreApp").GetComponent<UIButton>();
		this.Btn_About = Tran_UIRoot.Find("Center/About").GetComponent<UIButton>();
		this.Btn_Achievement = Tran_UIRoot.Find("Center/Achievement").GetComponent<UIButton>();
	}

	public override EUICanvas GetUICanvas ()
	{
		return EUICanvas.Middle;
	}
}
