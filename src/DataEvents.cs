public class DataEvents
{
    /// <summary>
    /// 陀螺商店解锁情况 + ID 0 未解锁 1 解锁 2 选中未解锁
    /// </summary>
    public static string TuoLuoShopId_ = "TuoLuoShopId_";

    /// <summary>
    /// 选择解锁的陀螺ID
    /// </summary>
    public static string SelectTuoLuoId = "SelectTuoLuoId";

    /// <summary>
    /// 胜利场数
    /// </summary>
    public static string SuccessNumber = "SuccessNumber";
    /// <summary>
    /// 失败场数
    /// </summary>
    public static string Failednumber = "failednumber";

    /// <summary>
    /// 玩家总金币
    /// </summary>
    public static string Player_total_gold = "Player_total_gold";
    /// <summary>
    /// 玩家总资产
    /// </summary>
    public static string Player_total_reward = "Player_total_reward";
    /// <summary>
    /// 玩家名字
    /// </summary>
    public static string Player_Name = "Player_Name";
    /// <summary>
    /// 玩家等级
    /// </summary>
    public static string Player_level = "Player_level";

    /// <summary>
    /// 玩家离线
    /// </summary>
    public static string Data_player_offline_time = "Data_player_offline_time";

    /// <summary>
    /// 玩家收益金额
    /// </summary>
    public static string Data_shouyi_money = "Data_shouyi_money";

    /// <summary>
    /// 音效
    /// </summary>
    public static string Data_audio_state = "Data_audio_state";

    /// <summary>
    /// 震动
    /// </summary>
    public static string Data_vitate_state = "Data_vitate_state";
}
