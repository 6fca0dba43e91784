using UnityEngine;

/// <summary>
/// Holds the menu background and its back button.
/// </summary>
public class BGUIBase : UIBase
{
    public Transform Tran_UIRoot;
    public UIButton Btn_Back;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        this.Tran_UIRoot = uiRoot;
        this.Btn_Back = Tran_UIRoot.Find("Back").GetComponent<UIButton>();
    }

    /// <summary>
    /// Bottom canvas, under every menu screen.
    /// </summary>
    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Bottom;
    }
}
