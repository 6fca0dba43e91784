/*
 * Controls one pop-up hint line. SetInfo sets the text, sizes the layout row, stamps the start
 * time and scales the item in. FixedUpdate closes it after three seconds, and EndAnimation scales
 * it out, deactivates it and passes it to the given callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class HintItem:MonoBehaviour
{
	private const float MAX_DISPLAY_TIME = 3f;
	private bool isUsed = false;
	private float currentTime = 0;
	public Text Txt_info;

	public LayoutElement layout;
	private Action<HintItem> hideCallBack;

	public void BindCom()
	{
		Transform trans = transform;
		Txt_info = trans.Find("info").GetComponent<Text>();

		layout = trans.GetComponent<LayoutElement> ();
	}

	public void SetInfo(string info,Action<HintItem> callback = null)
	{
		// Components are bound on first use, so SetInfo works even when BindCom was not called
		// beforehand.
		if (Txt_info == null)
		{
			BindCom();
		}
		hideCallBack = callback;
		Txt_info.text = info;
		// Row height is the text's height plus 10 units of padding.
		layout.preferredHeight = Txt_info.rectTransform.sizeDelta.y + 10f;
		currentTime = Time.time;
		isUsed = true;
		StartAnimation ();
	}

	public void StartAnimation()
	{
		transform.DOScale (Vector3.one, 0.6f).SetEase (Ease.OutBack);
	}

	public void EndAnimation(Action<HintItem> callbcak)
	{
		// A hint that is already closing keeps its one close tween and hands itself back once.
		if (!isUsed)
			return;
		isUsed = false;
		transform.DOScale (Vector3.zero, 0.6f).SetEase (Ease.InBack).OnComplete (()=>{
			// The object is deactivated before the callback runs, so a recycled item is already
			// hidden when it is queued.
			gameObject.SetActive (false);
			if(callbcak != null)
				callbcak(this);
		});
	}

	void FixedUpdate()
	{
		// Uses Time.time against the stamp from SetInfo, so the hint closes on the first fixed
		// step at or after three seconds.
		if (isUsed && Time.time - currentTime >= MAX_DISPLAY_TIME)
		{
			EndAnimation (hideCallBack);
		}
	}
}
