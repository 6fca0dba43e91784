/*
 * Screen base class whose show opens the "BtnBG" bar vertically and then fades in the "Center"
 * group. Close fades the group out, then collapses the bar, and only then runs the base close.
 */
using UnityEngine;
using DG.Tweening;

public class UIComAnimEye : UIBase
{
    protected Transform Trans_BtnBG;
    protected CanvasGroup centerGroup;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        Trans_BtnBG = uiRoot.Find("BtnBG");
        centerGroup = uiRoot.Find("Center").GetComponent<CanvasGroup>();
    }

    protected override void DoShowAnimation()
    {
        base.DoShowAnimation();
        Trans_BtnBG.localScale = new Vector3(1f, 0f, 1f);
        Trans_BtnBG.DOScaleY(1f, 0.3f).SetEase(Ease.OutCirc);

        centerGroup.alpha = 0f;
        // The 0.3 s delay matches the bar's scale tween, so the centre fades in after the bar has
        // opened.
        centerGroup.DOFade(1f, 0.2f).SetDelay(0.3f);
    }

    protected override void DoCloseAnimation(System.Action callback)
    {
        centerGroup.DOFade(0, 0.2f);
        // The collapse waits 0.2 s for the fade-out, so the base close runs about 0.5 s after the
        // close starts.
        Trans_BtnBG.DOScaleY(0f, 0.3f).SetEase(Ease.OutCirc).SetDelay(0.2f).OnComplete(()=>
        {
            base.DoCloseAnimation(callback);
        });
    }
}
