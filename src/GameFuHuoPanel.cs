/*
 * Revive prompt with a 6-second countdown shown on its button. Clicking the button closes the
 * panel and stops the countdown. Letting the countdown go below zero sends the player to
 * GameOverPanel.
 */
using UnityEngine;

public class GameFuHuoPanel : BasePanel
{

    FairyGUI.GButton btn_fuhuo;
    public float fuhuo_time;
    bool isadsShow = false;
    public GameFuHuoPanel( string packageName,  UIPanelType uiPanelType,  UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {
    }

    protected override void OnInitPanel()
    {
        btn_fuhuo = contentPane.GetChild("btn_fuhuo").asButton;
        btn_fuhuo.onClick.Add(delegate ()
        {
            Debug.Log("复活了 " );
            ToCloseSelfUI();
            // Set after closing, so OnUpdate stops counting down. OnShown clears it again.
            isadsShow = true;  
           
            
        });
    }

    protected override void OnShown()
    {
        isadsShow = false;
        // Reset on every show, so each prompt starts from 6 s with the countdown running.
        fuhuo_time = 6;
    }

    protected override void OnUpdate()
    {
        if (!isadsShow)
        {
            fuhuo_time -= Time.deltaTime;
            // The cast truncates the time. The label reads 5s for most of the first second and 0s
            // in the last fraction before expiry.
            btn_fuhuo.title = (int)fuhuo_time + "s";
            if (fuhuo_time < 0)
            {
               
                ToOtherPanel(UIPanelType.GameOverPanel, true, true);
            }
        }
    }
}
