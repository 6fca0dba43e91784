using UnityEngine;

/// <summary>
/// Holds the achievement list; Content/AchievementItem is the inactive row template.
/// </summary>
public class AchievementUIBase : UICommonAnimation
{
    public Transform Tran_UIRoot;
    public GameObject Gobj_Content;
    public GameObject Gobj_AchievementItem;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        this.Tran_UIRoot = uiRoot;
        this.Gobj_Content = Tran_UIRoot.Find("Content").gameObject;
        this.Gobj_AchievementItem = Tran_UIRoot.Find("Content/AchievementItem").gameObject;
    }

    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Middle;
    }
}
