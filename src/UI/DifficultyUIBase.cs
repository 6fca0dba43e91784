/*
 * Looks up the four difficulty buttons by child name under the root given to OnInitialize.
 * DifficultyUI then attaches their click handlers.
 */
using UnityEngine;

/// <summary>
/// Holds the four difficulty buttons, found by path under the UI root.
/// </summary>
public class DifficultyUIBase : UICommonAnimation
{
    public Transform Tran_UIRoot;
    public UIButton Btn_Easy;
    public UIButton Btn_Normal;
    public UIButton Btn_Difficult;
    public UIButton Btn_Crazy;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        this.Tran_UIRoot = uiRoot;
        // Transform.Find gives null for a missing child, so a renamed child makes GetComponent
        // throw here.
        this.Btn_Easy = Tran_UIRoot.Find("Easy").GetComponent<UIButton>();
        this.Btn_Normal = Tran_UIRoot.Find("Normal").GetComponent<UIButton>();
        this.Btn_Difficult = Tran_UIRoot.Find("Difficult").GetComponent<UIButton>();
        this.Btn_Crazy = Tran_UIRoot.Find("Crazy").GetComponent<UIButton>();
    }

    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Middle;
    }
}
