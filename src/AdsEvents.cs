/// <summary>
/// 广告事件
/// </summary>
public class AdsEvents
{
    /// <summary>
    /// 商店看广告试用陀螺
    /// </summary>
    public static string Ads_shop_tuoluo = "ads_shop_tuoluo";

    /// <summary>
    /// 看广告奖励金币
    /// </summary>
    public static string Ads_reward_gold = "Ads_reward_gold";

    /// <summary>
    /// 全屏广告次数
    /// </summary>
    public static string Ads_full_number = "ads_full_number";

    /// <summary>
    /// 激励广告总次数
    /// </summary>
    public static string Ads_reward_total_number = "ads_reward_total_number";

    /// <summary>
    /// 插屏广告次数
    /// </summary>
    public static string Ads_inter_number = "ads_inter_number";
}
