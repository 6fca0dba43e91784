using System;
using UnityEngine;

/// <summary>
/// Menu background; the back button runs whatever the showing screen set in backBtnEvnt.
/// </summary>
public class BGUI : BGUIBase
{
    public const string NAME = "BGUI";

    public static Action backBtnEvnt;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        Btn_Back.onClick.AddListener(BtnEvnt_Back);
    }

    private void BtnEvnt_Back()
    {
        if (backBtnEvnt != null)
        {
            backBtnEvnt();
        }
    }
}
