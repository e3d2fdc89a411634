/*
 * Base for full-screen panels. The first Show loads the "UI/" package, builds its Main component,
 * sizes it to the root, runs OnInitPanel and hooks OnUpdate to a per-frame timer. Every Show then
 * puts the view on the root and runs OnShown. Dispose undoes all of this and clears contentPane,
 * so the next Show builds a fresh view.
 */
using FairyGUI;
using UnityEngine;

/// <summary>
/// 面板基类
/// </summary>
public class BasePanel
{
    protected string packageName;
    protected UIPanelType uiPanelType;
    protected UIManager _uiManager;

    /// <summary>
    /// 面板内容：显示时由包的 Main 创建，关闭时释放
    /// </summary>
    public GComponent contentPane;

    public BasePanel(string packageName, UIPanelType uiPanelType, UIManager uiManager)
    {
        this.packageName = packageName;
        this.uiPanelType = uiPanelType;
        _uiManager = uiManager;
    }

    /// <summary>
    /// 显示面板，未创建时先创建并初始化
    /// </summary>
    public void Show()
    {
        if (contentPane == null)
        {
            UIPackage.AddPackage("UI/" + packageName);
            contentPane = UIPackage.CreateObject(packageName, "Main").asCom;
            contentPane.MakeFullScreen();
            OnInitPanel();
            Timers.inst.AddUpdate(OnTimerUpdate);
        }
        // Runs on every Show, so a view that is already shown moves back to the top.
        GRoot.inst.AddChild(contentPane);
        OnShown();
    }

    /// <summary>
    /// 关闭并释放面板
    /// </summary>
    public void Dispose()
    {
        if (contentPane == null)
        {
            return;
        }
        // The timer is removed before OnHide so that OnUpdate cannot run on a view being torn
        // down.
        Timers.inst.Remove(OnTimerUpdate);
        OnHide();
        contentPane.Dispose();
        contentPane = null;
    }

    private void OnTimerUpdate(object param)
    {
        OnUpdate();
    }

    /// <summary>
    /// 初始化面板
    /// </summary>
    protected virtual void OnInitPanel() { }

    /// <summary>
    /// 每次显示
    /// </summary>
    protected virtual void OnShown() { }

    /// <summary>
    /// 显示中每帧
    /// </summary>
    protected virtual void OnUpdate() { }

    /// <summary>
    /// 关闭时
    /// </summary>
    protected virtual void OnHide() { }

    /// <summary>
    /// 打开其他面板
    /// </summary>
    /// <param name="type">要打开的面板</param>
    /// <param name="closeSelf">是否关闭自己</param>
    /// <param name="mask">是否在新面板下加遮罩</param>
    public void ToOtherPanel(UIPanelType type, bool closeSelf = false, bool mask = true)
    {
        if (closeSelf)
        {
            // Closing first turns a mask off; the new panel's mask is turned on after that.
            ToCloseSelfUI();
        }
        if (mask)
        {
            _uiManager.OnPanelMask(true);
        }
        // A type missing from UIPanelDict throws here.
        _uiManager.UIPanelDict[type].Show();
    }

    /// <summary>
    /// 关闭自己和最上层的遮罩
    /// </summary>
    public void ToCloseSelfUI()
    {
        Dispose();
        _uiManager.OnPanelMask(false);
    }

    /// <summary>
    /// 缩放弹出
    /// </summary>
    public void OnScaleShow()
    {
        // The view starts at half size and grows to full size over 0.2 s.
        contentPane.scale = new Vector2(0.5f, 0.5f);
        contentPane.TweenScale(Vector2.one, 0.2f);
    }

    /// <summary>
    /// 提示框，动效结束后自己释放
    /// </summary>
    public void OnSendTipBoxUI(string text)
    {
        // Needs the TipBoxUI package to be added already. This method only builds the box, titles
        // it and adds it to the root.
        GComponent tipBox = UIPackage.CreateObject("TipBoxUI", "Main").asCom;
        tipBox.GetChild("title").text = text;
        GRoot.inst.AddChild(tipBox);
    }
}
