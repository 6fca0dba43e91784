using System;
using System.Collections.Generic;
using UnityEngine;

//UI基类
public class UIBase : IObserver
{
    public const string NAME = "UIBase";

    /// <summary>
    /// 获取当前UI存在的Canvas
    /// </summary>
    public virtual EUICanvas GetUICanvas()
    {
        // Screens use the Middle canvas unless they override this.
        return EUICanvas.Middle;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitializeUI(Transform uiRoot)
    {
        OnInitialize(uiRoot);
    }

    /// <summary>
    /// 打开UI
    /// </summary>
    /// <param name="paras">UI参数</param>
    public void ShowUI(params object[] paras)
    {
        OnShow(paras);

        // OnShow runs before the show animation, so data is set before the screen animates in.
        DoShowAnimation();
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    public void CloseUI(Action callback)
    {
        OnClose();

        // Close runs OnClose first, then the close animation, which owns the callback. An override
        // of DoCloseAnimation must invoke the callback itself, or the caller never learns the
        // close finished.
        DoCloseAnimation(callback);
    }

    /// <summary>
    /// 销毁UI
    /// </summary>
    public void DestoryUI()
    {
        OnDestory();
    }

    /// <summary>
    /// 打开界面动画
    /// </summary>
    protected virtual void DoShowAnimation()
    {
    }

    /// <summary>
    /// 关闭界面动画
    /// </summary>
    protected virtual void DoCloseAnimation(Action callback)
    {
        // With no close animation the callback fires at once; a null callback is allowed.
        callback?.Invoke();
    }

    /// <summary>
    /// 初始化ui数据
    /// </summary>
    protected virtual void OnInitialize(Transform uiRoot) { }

    /// <summary>
    /// 打开ui数据
    /// 这里的参数类型可以再自己抽象封装
    /// </summary>
    protected virtual void OnShow(params object[] paras) { }

    /// <summary>
    /// 隐藏UI
    /// </summary>
    protected virtual void OnClose() { }

    protected virtual void OnDestory() { }

    public void OnRegister()
    {
    }

    public void OnRemove()
    {
    }

    /// <summary>
    /// 返回需要监听的消息ID
    /// </summary>
    public virtual List<uint> NotificationRegister()
    {
        // Null means the screen listens to no messages.
        return null;
    }

    /// <summary>
    /// 处理单个对象的通知
    /// </summary>
    /// <param name="msgID">消息的ID</param>
    public virtual void NotificationHandle(uint msgID, params object[] content)
    {
    }
}
