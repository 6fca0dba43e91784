/*
 * Hint pop-up screen driven by the HintUI message. ShowHint keeps at most five active hints: a
 * sixth hint closes the oldest one first. It then reuses a recycled item from the queue, or clones
 * the template when the queue is empty. RecoveryItem is the close callback that moves a finished
 * item from the active list to the reuse queue.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class HintUI : HintUIBase
{
	private const int MAX_HINT_COUNT = 5;
	public const string NAME = "HintUI";
	private List<HintItem> _hintItems = new List<HintItem>();
	private Queue<HintItem> _recoveryItems = new Queue<HintItem>();

	public override List<uint> NotificationRegister()
	{
		List<uint> msgs = new List<uint>();
		msgs.Add((uint)MsgIDDefine.HintUI);
		return msgs;
	}

	public override void NotificationHandle(uint msgID, params object[] content)
	{
		switch (msgID)
		{
		case (uint)MsgIDDefine.HintUI:
			{
				// The first message argument is taken as the hint text; a non-string argument
				// arrives as null.
				ShowHint(content[0] as string);
				break;
			}
		}
	}

	public void ShowHint(string info)
	{
		if (_hintItems.Count >= MAX_HINT_COUNT)
		{
			// The oldest hint sits at index 0 and is taken out of the list now, before its close
			// tween ends.
			HintItem item = _hintItems[0];
			_hintItems.RemoveAt(0);
			item.EndAnimation(RecoveryItem);
		}

		if (_recoveryItems.Count > 0)
		{
			HintItem item = _recoveryItems.Dequeue();
			// Scale is reset to zero so StartAnimation grows the reused item from nothing.
			item.transform.localScale = Vector3.zero;
			item.SetInfo(info,RecoveryItem);
			// Moves the reused item to the end of the layout so it appears after the hints still
			// showing.
			item.transform.SetAsLastSibling();
			item.gameObject.SetActive(true);
			_hintItems.Add(item);
		}
		else
		{
			HintItem item = CommonFunction.InstantiateObject<HintItem>(Gobj_HintItem, Gobj_Content.transform);
			item.transform.localScale = Vector3.zero;
			item.SetInfo(info,RecoveryItem);
			item.gameObject.SetActive(true);
			_hintItems.Add(item);
		}
	}

	public void RecoveryItem(HintItem item)
	{
		// An evicted item is already out of the list, while a hint that timed out is still in it,
		// so removal is conditional.
		if (_hintItems.Contains(item))
		{
			_hintItems.Remove(item);
		}
		_recoveryItems.Enqueue(item);
	}
}
