/*
 * Holds the settlement screen's widget references and resolves each one by a fixed hierarchy path
 * under the UI root during OnInitialize. Subclasses must call base.OnInitialize before touching
 * any field, since the fields are only filled there. If a node is renamed or moved, Find returns
 * null and the following gameObject or GetComponent access throws, so paths and prefab must change
 * together.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSettlementUIBase : UIBase
{
    //Script generate.

    

    public Transform Tran_UIRoot;

	public GameObject Gobj_SucceedBG;

	public GameObject Gobj_WinEffect;

	public GameObject Gobj_Star;

	public Image Img_Star1;

	public Image Img_Star2;

	public Image Img_Star3;

	public GameObject Gobj_FailedTitle;

	public GameObject Gobj_SucceedTitle;

	public UIButton Btn_Back;

	public UIButton Btn_NewLife;

	public Slider Sld_NewLife_CountDown;

	public UIButton Btn_Again;

	public UIButton Btn_Next;

	public Text Txt_Score;

	public Text Txt_LevelID;

	protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        this.Tran_UIRoot = uiRoot;

		// Paths are relative to uiRoot. SucceedBG sits under Canvas, WinEffect sits directly under
		// the root, and everything else is under Canvas1.
		Gobj_SucceedBG = this.Tran_UIRoot.Find("Canvas/SucceedBG").gameObject;
		Gobj_WinEffect = this.Tran_UIRoot.Find("WinEffect").gameObject;
		Gobj_Star = this.Tran_UIRoot.Find("Canvas1/Star").gameObject;
		Img_Star1 = this.Tran_UIRoot.Find("Canvas1/Star/Star1").GetComponent<Image>();
		Img_Star2 = this.Tran_UIRoot.Find("Canvas1/Star/Star2").GetComponent<Image>();
		Img_Star3 = this.Tran_UIRoot.Find("Canvas1/Star/Star3").GetComponent<Image>();
		Gobj_FailedTitle = this.Tran_UIRoot.Find("Canvas1/FailedTitle").gameObject;
		Gobj_SucceedTitle = this.Tran_UIRoot.Find("Canvas1/SucceedTitle").gameObject;
		Btn_Back = this.Tran_UIRoot.Find("Canvas1/layout/Back").GetComponent<UIButton>();
		Btn_NewLife = this.Tran_UIRoot.Find("Canvas1/layout/NewLife").GetComponent<UIButton>();
		// The countdown slider is a child of the NewLife button, so it is shown and hidden along
		// with it.
		Sld_NewLife_CountDown = this.Tran_UIRoot.Find("Canvas1/layout/NewLife/CountDown").GetComponent<Slider>();
		Btn_Again = this.Tran_UIRoot.Find("Canvas1/layout/Again").GetComponent<UIButton>();
		Btn_Next = this.Tran_UIRoot.Find("Canvas1/layout/Next").GetComponent<UIButton>();
		Txt_Score = this.Tran_UIRoot.Find("Canvas1/Score").GetComponent<Text>();
		Txt_LevelID = this.Tran_UIRoot.Find("Canvas1/LevelID").GetComponent<Text>();
	}
    /// <summary>
    /// Places the settlement screen on the Top canvas layer.
    /// </summary>
    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Top;
    }

    //Script generate end.

}
