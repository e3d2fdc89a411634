/*
 * Invite panel showing the opponent count, 2 plus one per three saved wins, the same formula
 * GameOverPanel uses, e.g. 5 wins gives 3. Its close button returns to the main panel.
 */
using FairyGUI;
using UnityEngine;

/// <summary>
/// 升级邀请界面
/// </summary>
public class UpnumPanel : BasePanel
{
    private GTextField txt_tips;
    public UpnumPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager)
        : base(packageName, uiPanelType, uiManager)
    {
    }

    protected override void OnInitPanel()
    {
        contentPane.GetChild("btn_close").onClick.Add(() => {
            ToOtherPanel(UIPanelType.MainPanel,true, false);
        });
        txt_tips = contentPane.GetChild("txt_tips").asTextField;
    }

    protected override void OnShown()
    {
        OnScaleShow();
        int antagonist = 2 + PlayerPrefs.GetInt(DataEvents.SuccessNumber) / 3;
        txt_tips.text = "已经为你匹配[color=#EB8D31][size=100]"+ antagonist + "[/size][/color]人联机\n请尽情享受决斗吧";
    }
}
