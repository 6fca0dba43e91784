/*
 * During OnInitialize, after base setup, finds the Page object and the Continue and Quit buttons
 * inside it under the root. The box is placed on the top canvas layer.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class QuitGameUIBase : BoxUICommonAnim
{
	public Transform Tran_UIRoot;
	public GameObject Gobj_Page;
	public UIButton Btn_Continue;
	public UIButton Btn_Quit;

	protected override void OnInitialize (Transform uiRoot)
	{
		base.OnInitialize (uiRoot);
		this.Tran_UIRoot = uiRoot;
		this.Gobj_Page = Tran_UIRoot.Find("Page").gameObject;
		this.Btn_Continue = Tran_UIRoot.Find("Page/Continue").GetComponent<UIButton>();
		this.Btn_Quit = Tran_UIRoot.Find("Page/Quit").GetComponent<UIButton>();
	}

	public override EUICanvas GetUICanvas ()
	{
		return EUICanvas.Top;
	}
}
