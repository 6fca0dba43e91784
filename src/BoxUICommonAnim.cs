/*
 * A UIBase page that pops its "Page" child in from zero scale with a bounce and shrinks it away
 * before the base close runs.
 */
using UnityEngine;
using DG.Tweening;

public class BoxUICommonAnim : UIBase
{
	public Transform trans_root;

    protected override void OnInitialize(UnityEngine.Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
		trans_root = uiRoot.Find ("Page");
    }

	protected override void DoShowAnimation ()
	{
		base.DoShowAnimation ();
		// Reset to zero so every show grows from nothing, even if a close tween left it partly
		// scaled.
		trans_root.transform.localScale = Vector3.zero;
		trans_root.transform.DOScale(1f, 0.3f).SetEase (Ease.OutBack);
	}
  
    protected override void DoCloseAnimation(System.Action callback)
    {

		// The base close, and with it the caller's callback, only runs once the 0.3 s shrink has
		// finished.
		trans_root.transform.DOScale(0f, 0.3f).SetEase (Ease.InBack).OnComplete (() => {
			base.DoCloseAnimation(callback);
		});
    }

}
