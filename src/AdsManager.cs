/*
 * Wraps the HFMob SDK in a singleton that survives scene loads, shows rewarded, interstitial,
 * fullscreen, banner and splash ads, and forwards analytics and level start, fail and finish
 * events. Awake stores the instance, starts SDK initialisation and keeps the object alive. A
 * rewarded request stores an event name that OnRewardedVideoComplete later broadcasts through
 * Messenger. game_time counts seconds since the last rewarded or fullscreen ad was shown, and it
 * gates fullscreen ads.
 */
using UnityEngine;
using HF.Mob;
/// <summary>
/// 广告初始化
/// </summary>
public class AdsManager : MonoBehaviour
{
    //单例模式
    public static AdsManager Instance;
    /// <summary>
    /// Grows in Update and goes back to zero only when a rewarded or fullscreen ad is actually
    /// shown.
    /// </summary>
    public float game_time;
    /// <summary>
    /// Holds only the latest request's name, so a second GameShowReward before the first ad
    /// completes replaces it.
    /// </summary>
    private string event_reward;
    private void Awake()
    {
        // A later AdsManager's Awake would replace this reference.
        Instance = this;
        //初始化SDK
        HFMob.Init(OnFancyMobInitialized);
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
        game_time = 0;
    }
    private void Update()
    {
        game_time += Time.deltaTime;
    }
    /// <summary>
    /// 激励广告展示
    /// </summary>
    /// <param name="event_str"></param>
    public void GameShowReward(string event_str)
    {
        // Stored before the ad opens so the completion callback knows which Messenger event to
        // broadcast.
        event_reward = event_str;
        UI_ShowRewardedVideo();
        // Both analytics events are sent even when no ad was available, so they count requests
        // rather than views.
        Game_SendTestEvent(event_reward, "AdsReward");

        Game_SendTestEvent(AdsEvents.Ads_reward_total_number, "AdsReward");
    }
    /// <summary>
    /// 激励广告
    /// </summary>
    public void UI_ShowRewardedVideo()
    {
        // Rewarded placement 0 is used for both the availability check and the show call.
        if (HFMob.IsRewardedVdieoAdAvailable(0))
        {
            HFMob.ShowRewardedVideoAd(0, OnRewardedVideoComplete);
            game_time = 0;
        }
        else
        {
            Debug.Log("广告不可用");
            // When no ad is ready, the player gets a tip box through MainPanel instead of a
            // reward.
            MainPanel.Instance.OnSendTipBoxUI("广告未加载");
        }
    }
    private void OnRewardedVideoComplete(bool success)
    {
        Debug.Log("[激励]广告完成，领取奖励结果: " + success);
        // Only a finished ad pays: closing or skipping it early broadcasts nothing.
        if (success)
            Messenger.Broadcast(event_reward);
    }
    /// <summary>
    /// 插屏广告
    /// </summary>
    public void UI_ShowInterstitial()
    {
        if (HFMob.IsInterstitialAdAvailable())
        {
            HFMob.ShowInterstitialAd(null);
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }
    /// <summary>
    /// 全屏视频广告
    /// </summary>
    public void UI_ShowFullscreenVideo()
    {
        // Both conditions are needed: with game_time 120 and level 3 the ad is tried, but with
        // level 2 nothing happens. A missing level key reads as 0 and also blocks.
        if (game_time >= 100 && (PlayerPrefs.GetInt(DataEvents.Player_level)) > 2)
        {
            // Logged before the availability check, so the count includes attempts that show
            // nothing.
            Game_SendTestEvent(AdsEvents.Ads_full_number, "AdsFull");
            if (HFMob.IsFullscreenVideoAdAvailable())
            {
                HFMob.ShowFullscreenVideoAd(null);
                game_time = 0;
            }
            else
            {
                Debug.Log("广告不可用");
            }
        }
    }
    public void UI_ShowBanner()
    {
        if (HFMob.IsBannerAdAvailable())
        {
            HFMob.ShowBannerAd(true, null, null);
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }
    public void UI_HideBanner()
    {
        // Hiding is skipped too when the SDK reports no banner.
        if (HFMob.IsBannerAdAvailable())
        {
            HFMob.HideBannerAd();
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }

    public void UI_ShowSplash()
    {
        if (HFMob.IsSplashAdAvailable())
        {
            HFMob.ShowSplashAd(null, true);
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }
    public void UI_SendTestEvent()
    {
        if (HFMob.IsAnalyticsEnabled())
        {
            //参2：可不填写。
            HFMob.TrackCustomEvent("test_event", null);
        }
        else
        {
            Debug.Log("统计不可用");
        }
    }

    /// <summary>
    /// 统计
    /// </summary>
    /// <param name="test_event"></param>
    public void Game_SendTestEvent(string test_event)
    {
        if (HFMob.IsAnalyticsEnabled())
        {
            Debug.Log("<color=red>统计事件========0=============</color>" + test_event);
            //参2：可不填写。
            HFMob.TrackCustomEvent(test_event, null);
        }
        else
        {
            Debug.Log("统计不可用=======");
        }
    }
    /// <summary>
    /// The second argument goes to TrackCustomEvent as its extra parameter; the callers in this
    /// class pass a category such as "AdsReward" or "AdsFull".
    /// </summary>
    public void Game_SendTestEvent(string test_event, string ent)
    {
        if (HFMob.IsAnalyticsEnabled())
        {
            Debug.Log("<color=red>统计事件=========1============</color>" + test_event);
            HFMob.TrackCustomEvent(test_event, ent);
        }
        else
        {
            Debug.Log("统计不可用=======");
        }
    }

    private void OnFancyMobInitialized()
    {
        // A disabled ad service only produces a warning; nothing else runs after initialisation.
        if (!HFMob.IsAdsServiceEnabled())
        {
            Debug.LogWarning("广告服务未开启");
            return;
        }
    }

    /// <summary>
    /// Level numbers reach the SDK as strings.
    /// </summary>
    public void OnStart(int level)
    {
        //开始
        HFMob.OnGameStarted(level.ToString());
    }
    public void OnFailed(int level)
    {
        //失败
        HFMob.OnGameFailed(level.ToString(), "");
    }
    public void OnFinish(int level)
    {
        //胜利
        HFMob.OnGameFinished(level.ToString());
    }
}
