/*
 * Binds the hint screen's widgets: the content container, the hint item template HintUI clones,
 * and the template's background and text. It also places the screen on the top canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintUIBase : UIBase
{
    public Transform Tran_UIRoot;
    public GameObject Gobj_Content;
    public GameObject Gobj_HintItem;
    public Image Img_BG;
    public Text Txt_info;

    protected override void OnInitialize(UnityEngine.Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        Tran_UIRoot = uiRoot;
		Gobj_Content = Tran_UIRoot.Find("BG/Content").gameObject;
		// The template lives inside Content itself, so clones made under Content sit beside it.
		Gobj_HintItem = Tran_UIRoot.Find ("BG/Content/HintItem").gameObject;
		Img_BG = Tran_UIRoot.Find("BG/Content/HintItem/BG").GetComponent<Image>();
		Txt_info = Tran_UIRoot.Find("BG/Content/HintItem/info").GetComponent<Text>();
    }

    public override EUICanvas GetUICanvas()
    {
        // Puts hints on the top canvas so they draw over the other screens.
        return EUICanvas.Top;
    }
}
