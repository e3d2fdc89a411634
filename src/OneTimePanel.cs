/*
 * Shows a screen whose btn_tiaozhan button switches to the main panel, passing the same flags that
 * SetPanel, ShopPanel and UpnumPanel use to return there.
 */
using FairyGUI;
using UnityEngine;
/// <summary>
/// 一次性界面
/// </summary>
public class OneTimePanel : BasePanel { 

    public OneTimePanel(string packageName, UIPanelType uiPanelType, UIManager uiManager)
        : base(packageName, uiPanelType, uiManager)
    {
    }

    protected override void OnInitPanel()
    {
        contentPane.GetChild("btn_tiaozhan").onClick.Add(()=> {
            ToOtherPanel(UIPanelType.MainPanel, true, false);
        });
    }


}
