/*
 * Caches the root transform and one button for a panel on the middle canvas layer, filled in
 * OnInitialize after base initialisation.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class MoreAppUIBase : UIBase
{
	public Transform Tran_UIRoot;
	public UIButton Btn_MoreAppUI;

	protected override void OnInitialize (Transform uiRoot)
	{
		base.OnInitialize (uiRoot);
		this.Tran_UIRoot = uiRoot;
		this.Btn_MoreAppUI = Tran_UIRoot.Find("").GetComponent<UIButton>();
	}

	public override EUICanvas GetUICanvas ()
	{
		return EUICanvas.Middle;
	}
}
