using UnityEngine;

/// <summary>
/// 负责游戏中的信息提示
/// </summary>
public class HintManager : Singleton<HintManager>
{
    #region Init
    /// <summary>
    /// 初始化方法
    /// </summary>
    public void Initialize()
    {
    }
    #endregion

    #region Operation

    /// <summary>
    /// 显示提示信息
    /// </summary>
    public void ShowHint(string info)
    {
        // The hint UI opens only when hidden, then the text is sent as the HintUI notification.
        if (!Singleton<UIManager>.Instance.IsTheUIShowing("HintUI"))
        {
            Singleton<UIManager>.Instance.ShowGameUI("HintUI");
        }
        Singleton<MessageCenter>.Instance.SendNotification((uint)MsgIDDefine.HintUI, info);
    }

    #endregion
}
