/*
 * Screen base class that fades the whole page in and out with a CanvasGroup it adds at
 * initialization.
 */
using UnityEngine;
using DG.Tweening;

public class UICommonAnimation : UIBase
{
    protected CanvasGroup uiCanvas;

    protected override void OnInitialize(UnityEngine.Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        // A new CanvasGroup is added when the screen initializes, and both animations drive it.
        uiCanvas = uiRoot.gameObject.AddComponent<CanvasGroup>();
    }

    /// <summary>
    /// The base show animation is not called; only the 0.5 s fade-in runs.
    /// </summary>
    protected override void DoShowAnimation()
    {
        uiCanvas.alpha = 0;
        uiCanvas.DOFade(1, 0.5f);
    }
    
    protected override void DoCloseAnimation(System.Action callback)
    {

        uiCanvas.DOFade(0, 0.5f).OnComplete(()=> {
            base.DoCloseAnimation(callback);
        });
    }

}
