using UnityEngine;

/// <summary>
/// Holds the stage list; Content/LevelItem is the inactive row template.
/// </summary>
public class LevelUIBase : UICommonAnimation
{
    public Transform Tran_UIRoot;
    public GameObject Gobj_Content;
    public GameObject Gobj_LevelItem;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        this.Tran_UIRoot = uiRoot;
        this.Gobj_Content = Tran_UIRoot.Find("Content").gameObject;
        this.Gobj_LevelItem = Tran_UIRoot.Find("Content/LevelItem").gameObject;
    }

    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Middle;
    }
}
