/*
 * Test screen for the UI framework and message center. Both buttons send the TestUI message with
 * their own text, and the screen's handler for that ID writes the first argument into the title.
 * The lifecycle overrides log each stage. The show and close animations slide the first button
 * down and back up, and the close animation itself invokes the caller's callback when the tween
 * ends.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class TestUI : TestUIBase
{
	public const string NAME = "TestUI";

	/// <summary>
	/// Registers only for the TestUI message ID, so this is the only ID NotificationHandle receives
	/// here.
	/// </summary>
	public override List<uint> NotificationRegister()
	{
		List<uint> msgs = new List<uint>();
		msgs.Add((uint)MsgIDDefine.TestUI);
		return msgs;
	}

	public override void NotificationHandle(uint msgID, params object[] content)
	{
		switch (msgID)
		{
			case (uint)MsgIDDefine.TestUI:
			{
				// ToString is called on the first argument, so the message needs at least one
				// non-null argument.
				Txt_Title.text = content[0].ToString();
				break;
			}
		}
	}

	void BindingBtnEvent()
	{
		Btn_Click1.onClick.AddListener(BtnEvnt_Click1);
		Btn_Click2.onClick.AddListener(BtnEvnt_Click2);
	}

	void BtnEvnt_Click1()
	{
		Debug.Log ("BtnEvnt_Click1");
		// Sends "click1" as the payload that becomes the title.
		Singleton<MessageCenter>.Instance.SendNotification ((uint)MsgIDDefine.TestUI,"click1");
	}

	void BtnEvnt_Click2()
	{
		Debug.Log ("BtnEvnt_Click2");
		Singleton<MessageCenter>.Instance.SendNotification ((uint)MsgIDDefine.TestUI,"click2");
	}

	protected override void OnInitialize(UnityEngine.Transform uiRoot)
	{
		base.OnInitialize(uiRoot);
		BindingBtnEvent();
		Debug.Log ("TestUI OnInitialize");
	}

	protected override void OnShow(params object[] paras)
	{
		base.OnShow (paras);
		// Reads paras[0] and paras[1], so this screen must be shown with at least two non-null
		// parameters.
		Debug.Log ("TestUI OnShow " + paras[0].ToString() + " " + paras[1].ToString());
	}

	protected override void OnClose()
	{
		base.OnClose ();
		Debug.Log ("TestUI OnClose");
	}

	protected override void OnDestory()
	{
		base.OnDestory ();
		Debug.Log ("TestUI OnDestory");
	}

	protected override void DoShowAnimation()
	{
		base.DoShowAnimation ();

		Btn_Click1.transform.DOLocalMoveY (-95f, 1f);
		Debug.Log ("TestUI DoShowAnimation");
	}

	/// <summary>
	/// The base close animation is not called; the callback runs directly from the tween's
	/// completion, and only if it is non-null.
	/// </summary>
	protected override void DoCloseAnimation(System.Action callback)
	{
		Debug.Log ("TestUI DoCloseAnimation");
		Btn_Click1.transform.DOLocalMoveY (102f, 1f).OnComplete(()=>{
			if(callback != null)
			{
				Debug.Log ("TestUI DoCloseAnimation Callback");
				callback();
			}
		});
	}
}
