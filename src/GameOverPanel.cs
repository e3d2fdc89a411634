/*
 * Shows the end-of-match result, updates the saved win and loss counts and level, and pays a gold
 * reward when the player leaves. OnShown computes addGold from the kill count and records the
 * opponent count in people; the continue button pays it once and a rewarded ad pays it three
 * times, both then leaving through OnBack. OnBack restores the saved top, returns to the main UI
 * and may open UpnumPanel. The ad-reward listener is added in OnInitPanel and removed in OnHide.
 */
using System;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏结束界面
/// </summary>
public class GameOverPanel : BasePanel
{
    /// <summary>
    /// 1 胜利 0 失败
    /// </summary>
    private Controller c_state;

    private GTextField txt_zhanji;
    private GTextField txt_jisha;
    private GTextField txt_jinbi;
    private GButton btn_ads;
    private GButton btn_jixu;
    private int addGold;
    public int people;

    public GameOverPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager)
        : base(packageName, uiPanelType, uiManager)
    {
    }

    protected override void OnInitPanel()
    {
        contentPane.GetChild("btn_back").onClick.Add(() =>
        {
            AdsManager.Instance.UI_ShowFullscreenVideo();
            OnBack();
        });

        c_state = this.contentPane.GetController("c_state");
        txt_zhanji = this.contentPane.GetChild("txt_zhanji").asTextField;
        txt_jisha = this.contentPane.GetChild("txt_jisha").asTextField;
        txt_jinbi = this.contentPane.GetChild("txt_jinbi").asTextField;
        btn_ads = this.contentPane.GetChild("btn_ads").asButton;
        btn_jixu = this.contentPane.GetChild("btn_jixu").asButton;

        btn_ads.onClick.Add(() =>
        {
            Debug.Log("ads=====");
            AdsManager.Instance.GameShowReward(AdsEvents.Ads_reward_gold);
        });
        btn_jixu.onClick.Add(() =>
        {
            Debug.Log("返回=====");
            OnGold(1);

            OnBack();
            AdsManager.Instance.UI_ShowFullscreenVideo();
        });

        // Runs OnFinishAds when a message under this key is broadcast, the same key passed to
        // GameShowReward above.
        Messenger.AddListener(AdsEvents.Ads_reward_gold, this.OnFinishAds);
    }

    protected override void OnShown()
    {
        contentPane.GetChild("btn_gold").asButton.title = DataManager.GetChangeGold(0).ToString();
        c_state.selectedIndex = GameManager.Instance.success_failed;
        // Ends any ad trial of a top and saves the selection back on the previous id; OnBack hands
        // it to GameManager, so a trial lasts one match.
        DataManager.OnCleanTuoLuo();
        OnScaleShow();
        int winNumber = PlayerPrefs.GetInt(DataEvents.SuccessNumber);
        int failedNumber = PlayerPrefs.GetInt(DataEvents.Failednumber);
        // Opponent count before this result: 2 plus one per 3 wins, e.g. 7 wins gives 4; OnBack
        // compares it with the count after the result is saved.
        people = 2+winNumber / 3;
        this.txt_jisha.text = PlayerController.GetInstance().fire_enemy_number.ToString();
        int player_level = PlayerPrefs.GetInt(DataEvents.Player_level);
        if (GameManager.Instance.success_failed == 0)
        {
            txt_zhanji.text = winNumber + " 胜" + (failedNumber + 1) + " 败";
            PlayerPrefs.SetInt(DataEvents.Failednumber, failedNumber + 1);
            // A loss pays 10 gold per kill.
            addGold = PlayerController.GetInstance().fire_enemy_number * 10;
            AdsManager.Instance.game_time = 6000;
        }
        else
        {
            player_level++;
            PlayerPrefs.SetInt(DataEvents.Player_level, player_level);
            txt_zhanji.text = (winNumber + 1) + " 胜" + failedNumber + " 败";
            PlayerPrefs.SetInt(DataEvents.SuccessNumber, winNumber + 1);
            // A win pays (90 to 139 + 10 × top id) per kill, e.g. a roll of 100 with top 3 and 2
            // kills gives (100 + 30) × 2 = 260.
            addGold = (UnityEngine.Random.Range(90, 140) + GameManager.Instance.selectTuoLuoId * 10) * PlayerController.GetInstance().fire_enemy_number;
        }
        this.txt_jinbi.text = addGold.ToString();
        // The ad button is hidden when there is nothing to multiply, e.g. a loss with no kills.
        this.btn_ads.visible = addGold > 0;
    }

    /// <summary>
    /// 加金币
    /// </summary>
    private void OnGold(int beisu)
    {
        DataManager.GetChangeGold(addGold * beisu);
    }

    /// <summary>
    /// 返回
    /// </summary>
    private void OnBack()
    {
        // Reloads the saved selection, which OnCleanTuoLuo in OnShown has already moved off any
        // trial top.
        GameManager.Instance.selectTuoLuoId = PlayerPrefs.GetInt(DataEvents.SelectTuoLuoId);
        this._uiManager.MainUIManager();
        GameManager.Instance.audioSourceManager.ChangeBGM(0, 60);
        AdsManager.Instance.UI_HideBanner();

        // Opens the invite panel only when this match's win raised the opponent count, e.g. wins
        // going from 8 to 9 moves 4 to 5; it opens after a 0.1 s delay, following the switch to
        // the main UI.
        if((2 + PlayerPrefs.GetInt(DataEvents.SuccessNumber) / 3 )> people)
        {
            GTween.DelayedCall(0.1f).OnComplete(() => {
                ToOtherPanel(UIPanelType.UpnumPanel, false);
            });
        }
    }

    protected override void OnHide()
    {
        // RemoveListener is only called while the key is still in the event table.
        if (Messenger.eventTable.ContainsKey(AdsEvents.Ads_reward_gold))
        {
            Messenger.RemoveListener(AdsEvents.Ads_reward_gold, this.OnFinishAds);
        }
    }

    /// <summary>
    /// 广告完成
    /// </summary>
    private void OnFinishAds()
    {
        // Triple reward, then the same exit as the continue button.
        OnGold(3);
        OnBack();
    }
}
