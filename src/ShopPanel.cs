/*
 * Shop for tops 1 to 15, shown as a virtual list with a page controller c1 whose index is the top
 * id minus 1. Each change of c1 runs OnSelectTuoLuo, which sets the state controller c_buy from
 * the saved flag and rebinds the buy, ad-trial and use buttons to that id. Buying or trying a top
 * requires the previous id to be bought; a finished rewarded ad marks the chosen id as a trial
 * (state 2) and selects it, and DataManager.OnCleanTuoLuo reverts that when the game-over panel
 * shows. Selection changes rebuild the main menu's model through MainPanel.Instance.
 */
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 商店界面
/// </summary>
public class ShopPanel : BasePanel
{
    private GList tuoluo_list;
    private Controller c1;
    private GButton btn_right;
    private GButton btn_left;

    private Controller c_buy;//购买状态 控制器
    private GButton btn_ads;
    private GButton btn_use;
    private GButton btn_buy;
    /// <summary>
    /// Id picked for the ad trial, held until the reward message reaches OnFinishAds.
    /// </summary>
    private int _adsSelectID;
    public ShopPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager)
        : base(packageName, uiPanelType, uiManager)
    {
    }

    protected override void OnInitPanel()
    {
        contentPane.GetChild("btn_back").onClick.Add(() =>
        {
            ToOtherPanel(UIPanelType.MainPanel, true, false);
        });
        c1 = contentPane.GetController("c1");
        tuoluo_list = contentPane.GetChild("tuoluo_list").asList;
        tuoluo_list.SetVirtual();
        tuoluo_list.itemRenderer = ItemRenderer;
        // Fixed at 15 items, matching the right arrow's limit of index 14; each item needs a
        // config entry.
        tuoluo_list.numItems = 15;  //新数据
        c1.onChanged.Set(OnSelectTuoLuo);
        btn_right = this.contentPane.GetChild("btn_right").asButton;
        btn_left = this.contentPane.GetChild("btn_left").asButton;
        btn_left.onClick.Add(() =>
        {
            if (c1.selectedIndex > 0)
            {
                c1.selectedIndex -= 1;
            }
        });
        btn_right.onClick.Add(() =>
        {
            if (c1.selectedIndex < 14)
            {
                c1.selectedIndex += 1;
            }
        });
        c_buy = this.contentPane.GetController("c_buy");
        btn_ads = this.contentPane.GetChild("btn_ads").asButton;
        btn_use = this.contentPane.GetChild("btn_use").asButton;
        btn_buy = this.contentPane.GetChild("btn_buy").asButton;

        Messenger.AddListener(AdsEvents.Ads_shop_tuoluo, this.OnFinishAds);
    }

    private void OnSelectTuoLuo()
    {
        this.contentPane.GetChild("btn_gold").asButton.title = DataManager.GetChangeGold(0).ToString();
        int _tuoluoId = this.c1.selectedIndex + 1;
        Debug.Log("_tuluoId==="+ _tuoluoId);
        TuoLuoBase _tuoLuoBase = DataManager.cfg_tuoluobase_list[_tuoluoId];

        // The current selection shows state 3; others show their saved flag, 0 locked, 1 bought, 2
        // trial.
        if (_tuoluoId == GameManager.Instance.selectTuoLuoId)
        {
            this.c_buy.selectedIndex = 3;
        }
        else
        {
            this.c_buy.selectedIndex = PlayerPrefs.GetInt(DataEvents.TuoLuoShopId_ + _tuoluoId);
        }
        
        // Buying stays offered for a trial top (2) as well as a locked one.
        this.btn_buy.visible = (PlayerPrefs.GetInt(DataEvents.TuoLuoShopId_ + _tuoluoId) != 1);
        // Set replaces the previous id's handler, so each button acts only on the top now shown.
        this.btn_ads.onClick.Set(() =>
        {
            // For id 1 the key TuoLuoShopId_0 is never written, so GetInt returns 0 and the tip is
            // shown.
            if (PlayerPrefs.GetInt(DataEvents.TuoLuoShopId_ + (_tuoluoId - 1)) == 1)
            {
                Debug.Log("看广告获取用户");
                _adsSelectID = _tuoluoId;
                AdsManager.Instance.GameShowReward(AdsEvents.Ads_shop_tuoluo);
            }
            else
            {
                OnSendTipBoxUI("购买前一个陀螺，才能试用");
            }
        });
        this.btn_buy.title = _tuoLuoBase.Gold.ToString();
        this.btn_buy.onClick.Set(() =>
        {
            if (PlayerPrefs.GetInt(DataEvents.TuoLuoShopId_ + (_tuoluoId - 1)) == 1)
            {
                GameManager.Instance.audioSourceManager.OnPlayClip("Audio/buy", 100);
                OnSendTipBoxUI("购买成功");
                // Deducts the price, marks the top bought, then redraws the list icons and this
                // panel's state.
                DataManager.GetChangeGold(-_tuoLuoBase.Gold);
                Debug.Log("购买陀螺");
                PlayerPrefs.SetInt(DataEvents.TuoLuoShopId_ + _tuoluoId, 1);
                tuoluo_list.RefreshVirtualList();
                OnSelectTuoLuo();
            }
            else
            {
                OnSendTipBoxUI("先购买前一个陀螺");
            }
        });
        this.btn_use.onClick.Set(() =>
        {
            Debug.Log("使用陀螺==="+ _tuoluoId);
            // Kept in memory on GameManager and saved, so GameOverPanel.OnBack can restore it
            // after a match.
            GameManager.Instance.selectTuoLuoId = _tuoluoId;
            PlayerPrefs.SetInt(DataEvents.SelectTuoLuoId, _tuoluoId);
            MainPanel.Instance.OnCreatePlayer(_tuoluoId);
            OnSendTipBoxUI("选择成功");
            OnSelectTuoLuo();
        });


    }

    /// <summary>
    /// 广告完成
    /// </summary>
    private void OnFinishAds()
    {
        // Trial state plus selection; DataManager.OnCleanTuoLuo later relocks this id and selects
        // the one before it.
        PlayerPrefs.SetInt(DataEvents.TuoLuoShopId_ + _adsSelectID, 2);
        GameManager.Instance.selectTuoLuoId = _adsSelectID;
        PlayerPrefs.SetInt(DataEvents.SelectTuoLuoId, _adsSelectID);
        MainPanel.Instance.OnCreatePlayer(_adsSelectID);
        tuoluo_list.RefreshVirtualList();
        OnSelectTuoLuo();
    }

    /// <summary>
    /// 列表渲染回调
    /// </summary>
    /// <param name="index"></param>
    /// <param name="item"></param>
    private void ItemRenderer(int index, GObject item)
    {
        // List index 0 is top id 1.
        int _tuoluoId = index + 1;
        TuoLuoBase _tuoLuoBase = DataManager.cfg_tuoluobase_list[_tuoluoId];
        GComponent gComponent = (GComponent)item;
        gComponent.GetChild("icon").asLoader.url = ResPath.Res_Common + _tuoLuoBase.ID;
        gComponent.GetChild("title").text = "[color=#" + _tuoLuoBase.Color + "]" + _tuoLuoBase.Name + "[/color]"; 
        // Only locked tops (0) draw the icon black; bought and trial ones stay white.
        if (PlayerPrefs.GetInt(DataEvents.TuoLuoShopId_ + _tuoluoId) == 0)
        {
            gComponent.GetChild("icon").asLoader.color = Color.black;
        }
        else
        {
            gComponent.GetChild("icon").asLoader.color = Color.white;
        }
        gComponent.GetChild("star").asList.numItems = _tuoLuoBase.Start;
        // Star1 and Star2 are doubled and truncated to a page index, e.g. 2.5 selects page 5.
        gComponent.GetController("cc").selectedIndex = (int)(_tuoLuoBase.Star1*2);
        gComponent.GetController("ff").selectedIndex = (int)(_tuoLuoBase.Star2 * 2);
    }

    protected override void OnShown()
    {
        OnScaleShow();
        // Marks the current top's row, index = id - 1, and scrolls it into view.
        tuoluo_list.AddSelection(GameManager.Instance.selectTuoLuoId - 1, true);
        OnSelectTuoLuo();
    }

    protected override void OnHide()
    {
        if (Messenger.eventTable.ContainsKey(AdsEvents.Ads_shop_tuoluo))
        {
            Messenger.RemoveListener(AdsEvents.Ads_shop_tuoluo, this.OnFinishAds);
        }

        // Also hides the banner that MainPanel shows when it opens the shop.
        AdsManager.Instance.UI_HideBanner();
    }
}
