/*
 * Match loading screen. Each frame it shows PlayerController's spawn progress and the name of the
 * latest enemy. Once the spawned count reaches the total, it waits 0.5 s and switches to
 * GameFirePanel. The isComplete flag, reset in OnShown, stops the polling so the switch is
 * scheduled only once. On show it also displays a random tip, the gold amount and the stored
 * win/loss record.
 */
using FairyGUI;
using UnityEngine;

public class GameLink : BasePanel
{
    GButton btn_jinbi;
    GButton btn_jiangbei;

    GTextField txt_pp;
    GTextField txt_name;
    bool isComplete = false;

    FairyGUI.GTextField txt_tips;
    

    public GameLink( string packageName,  UIPanelType uiPanelType,  UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {
    }

    protected override void OnInitPanel()
    {
        txt_pp = contentPane.GetChild("txt_pp").asTextField;        
        txt_name = contentPane.GetChild("txt_name").asTextField;
        txt_tips = contentPane.GetChild("txt_tips").asTextField;

        btn_jinbi = contentPane.GetChild("btn_jinbi").asButton;
        btn_jiangbei = contentPane.GetChild("btn_jiangbei").asButton;
    }

    protected override void OnShown()
    {
        //提示内容展示
        OnSwitchTips();


        isComplete = false;
        btn_jinbi.title = DataManager.GetChangeGold(0) + "";
        btn_jiangbei.title = PlayerPrefs.GetInt(DataEvents.SuccessNumber) + "胜"+ PlayerPrefs.GetInt(DataEvents.Failednumber) + "败";
    }

    protected override void OnUpdate()
    {
        OnGetDataInfo();

    }

    void OnGetDataInfo()
    {

        if (!isComplete)
        {
            txt_pp.text = "(" + PlayerController.GetInstance().GetAtNumber() + "/" + PlayerController.GetInstance().GetTotalNumber() + ")";

            txt_name.text = "[color=#eeb808]"+ PlayerController.GetInstance().GetDiRenName()+ "[/color] 加入战斗";
            
        
            // atCount rises by one with each enemy spawned in PlayerController.OnGameReset, so
            // this check passes after the last spawn. For example, with 4 enemies the label goes
            // (1/4) through (4/4), and then the switch is scheduled.
            if (PlayerController.GetInstance().GetAtNumber() == PlayerController.GetInstance().GetTotalNumber()) {

                isComplete = true;
                GTween.DelayedCall(0.5f).OnComplete(() =>
                {
                    Debug.Log("敌人加载完成===========================");
                    
                    ToOtherPanel(UIPanelType.GameFirePanel, true, false);

                });
            }
        }
       
    }


    void OnSwitchTips()
    {
        // The integer overload of Random.Range excludes its maximum, so v is 1 to 4 and each case
        // below can be picked.
        int v = UnityEngine.Random.Range(1, 5);
        string str_tips = "";
        switch (v)
        {
            case 1:
                str_tips = "商店高级陀螺战斗力更强";
                break;
            case 2:
                str_tips = "击杀敌人后陀螺会变得更强";
                break;
            case 3:
                str_tips = "连击敌人伤害更高";
                break;
            case 4:
                str_tips = "击杀越多，挑战更多人数决斗";
                break;
        }

        txt_tips.text = "提示："+str_tips;
    }
}
