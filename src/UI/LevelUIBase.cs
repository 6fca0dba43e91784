using UnityEngine;

/// <summary>
/// Holds the stage list; Content's UIDynamic makes the rows from its inactive LevelItem template.
/// </summary>
public class LevelUIBase : UICommonAnimation
{
    public Transform Tran_UIRoot;
    public UIDynamic Dyn_Content;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        this.Tran_UIRoot = uiRoot;
        this.Dyn_Content = Tran_UIRoot.Find("Content").GetComponent<UIDynamic>();
    }

    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Middle;
    }
}
