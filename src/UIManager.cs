/*
 * Manages the FairyGUI panels for either the main menu or a match, keyed by UIPanelType, plus a
 * stack of full-screen masks. MainUIManager and GameUIManager each dispose the current panels
 * before registering their own set and showing its first panel, so only one set exists at a time.
 * OnPanelMask(true) pushes a new mask onto the root, and OnPanelMask(false) removes the newest
 * one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 面板管理器
/// </summary>
public class UIManager
{
    public bool IsGameUIManager = true;




    /// <summary>
    /// 遮罩
    /// </summary>
    public List<FairyGUI.GComponent> PanelMasks = new List<FairyGUI.GComponent>();

    /// <summary>
    /// 存储ui的字典
    /// </summary>
    public Dictionary<UIPanelType, BasePanel> UIPanelDict;

    /// <summary>
    /// 存储当前游戏进入的状态面板
    /// </summary>
    public UIPanelType currentGamePanel;

    public UIManager()
    {
        UIPanelDict = new Dictionary<UIPanelType, BasePanel>();
        loadTipBoxUI();
    }
    private void loadTipBoxUI()
    {
        FairyGUI.UIPackage.AddPackage("UI/TipBoxUI");
        FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://TipBoxUI/Main", typeof(TipBoxUI));
    }
    /// <summary>
    /// 清空字典
    /// </summary>
    public void ClearDict()
    {
        foreach (KeyValuePair<UIPanelType, BasePanel> pair in UIPanelDict)
        {
            // Each panel is disposed before the dictionary is emptied. Then the newest mask is
            // removed.
            pair.Value.Dispose();
        }
        UIPanelDict.Clear();
        OnPanelMask(false);
    }

    /// <summary>
    /// 主界面管理管理器
    /// </summary>
    public void MainUIManager()
    {
        IsGameUIManager = false;

        if (UIPanelDict.Count != 0)
            ClearDict();
        UIPanelDict.Add(UIPanelType.OneTimePanel, new OneTimePanel("OneTimePanel", UIPanelType.OneTimePanel, this));

        UIPanelDict.Add(UIPanelType.MainPanel, new MainPanel("MainPanel", UIPanelType.MainPanel, this));
        UIPanelDict.Add(UIPanelType.SetPanel, new SetPanel("SetPanel", UIPanelType.SetPanel, this));
        UIPanelDict.Add(UIPanelType.ShopPanel, new ShopPanel("ShopPanel", UIPanelType.ShopPanel, this));
        UIPanelDict.Add(UIPanelType.UpnumPanel,new UpnumPanel("UpnumPanel", UIPanelType.UpnumPanel, this)); 
       

        // On the very first run, OneTimePanel is shown and the key is set right away, so every
        // later run opens MainPanel.
        if (!PlayerPrefs.HasKey("OneTimePanel_number"))
        {
            UIPanelDict[UIPanelType.OneTimePanel].Show();
            PlayerPrefs.SetInt("OneTimePanel_number", 1);
        }
        else
        {
            UIPanelDict[UIPanelType.MainPanel].Show();
        }


    }

    public void GameUIManager()
    {
        IsGameUIManager = true;
        if (UIPanelDict.Count != 0)
            ClearDict();
        UIPanelDict.Add(UIPanelType.GameLink, new GameLink("GameLink", UIPanelType.GameLink, this));
        UIPanelDict.Add(UIPanelType.GameFirePanel, new GameFirePanel("GameFirePanel", UIPanelType.GameFirePanel, this));
        UIPanelDict.Add(UIPanelType.GameFuHuoPanel, new GameFuHuoPanel("GameFuHuoPanel", UIPanelType.GameFuHuoPanel, this));
        UIPanelDict.Add(UIPanelType.GameOverPanel, new GameOverPanel("GameOverPanel", UIPanelType.GameOverPanel, this));
       
          // GameLink opens first. It waits for the enemy wave to finish spawning and then moves to
          // GameFirePanel.
          UIPanelDict[UIPanelType.GameLink].Show();
    }
    /// <summary>
    /// 面板遮罩
    /// </summary>
    public void OnPanelMask(bool isShow)
    {
        //添加遮罩
        if (isShow)
        {
            FairyGUI.GComponent uI = FairyGUI.UIPackage.CreateObject("Res_Common", "MaskPanel").asCom;
            uI.MakeFullScreen();
            FairyGUI.GRoot.inst.AddChild(uI);
            PanelMasks.Add(uI);
        }
        else
        {
            if (PanelMasks.Count > 0)
            {
                // Removes the newest mask, so masks close in reverse order of opening. With no
                // masks left, the call does nothing.
                PanelMasks[PanelMasks.Count - 1].Dispose();
                PanelMasks.Remove(PanelMasks[PanelMasks.Count - 1]);
            }
        }

    }
}
