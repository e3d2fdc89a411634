/*
 * Loads the enemy, name and top config tables from JSON text assets in Resources into static
 * dictionaries keyed by ID, and keeps the player's saved state in PlayerPrefs. OnInitData must run
 * before any lookup in the dictionaries: it fills the tables, seeds shop unlock flags for ids 1 to
 * 19, writes defaults for missing keys, then ends any top trial left pending. Gold changes go
 * through GetChangeGold, which panels also call with 0 just to read the total.
 */
using System.Collections.Generic;
using HF.Mob;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 数据管理者
/// </summary>
public class DataManager
{
    public static Dictionary<int, NameBase> cfg_nameBase_list = new Dictionary<int, NameBase>();

    /// <summary>
    /// Indexed by top id; ShopPanel and MainPanel look up ids 1 to 15 directly, so a missing entry
    /// throws KeyNotFoundException there.
    /// </summary>
    public static Dictionary<int, TuoLuoBase> cfg_tuoluobase_list = new Dictionary<int, TuoLuoBase>();

    public static Dictionary<int, EnemyBase> cfg_EnemyBase_list = new Dictionary<int, EnemyBase>();

    /// <summary>
    /// 初始化各项数据
    /// </summary>
    public static void OnInitData()
    {
        // The tables load first so the unlock flags already exist when CountBaseData ends with
        // OnCleanTuoLuo.
        OnJsonInit();
        CountBaseData();
    }

    /// <summary>
    /// 震动手机
    /// </summary>
    public static void OnVibrate()
    {
        // GetInt returns 0 for a missing key, so vibration stays off until CountBaseData writes
        // the default 1.
        if (PlayerPrefs.GetInt(DataEvents.Data_vitate_state) == 1)
        {
            MoreMountains.NiceVibrations.MMVibrationManager.Vibrate();
        }
    }

    /// <summary>
    /// 金币变化量
    /// </summary>
    /// <param name="_gold"></param>
    public static int GetChangeGold(int _gold)
    {
        // Adds a signed delta, saves it and returns the new total; a call with 0 only reads it,
        // e.g. 300 + 0 returns 300, and 300 + (-120) saves and returns 180.
        int _totalgold = PlayerPrefs.GetInt(DataEvents.Player_total_gold) + _gold;
        PlayerPrefs.SetInt(DataEvents.Player_total_gold, _totalgold);
        return _totalgold;
    }

    /// <summary>
    /// 制作基础数据
    /// </summary>
    public static void CountBaseData()
    {
        // Each key is written only when absent, so values saved by earlier runs are kept.
        if (!PlayerPrefs.HasKey(DataEvents.Player_total_gold))
        {
            PlayerPrefs.SetInt(DataEvents.Player_total_gold, 0);
        }


        if (!PlayerPrefs.HasKey(DataEvents.Player_Name))
        {
            PlayerPrefs.SetString(DataEvents.Player_Name, "陀螺名字");
        }
        if (!PlayerPrefs.HasKey(DataEvents.SuccessNumber))
        {
            PlayerPrefs.SetInt(DataEvents.SuccessNumber, 0);
        }
        if (!PlayerPrefs.HasKey(DataEvents.Failednumber))
        {
            PlayerPrefs.SetInt(DataEvents.Failednumber, 0);
        }
        if (!PlayerPrefs.HasKey(DataEvents.Data_audio_state))
        {
            PlayerPrefs.SetInt(DataEvents.Data_audio_state, 1);
        }
        if (!PlayerPrefs.HasKey(DataEvents.Data_vitate_state))
        {
            PlayerPrefs.SetInt(DataEvents.Data_vitate_state, 1);
        }
        if (!PlayerPrefs.HasKey(DataEvents.SelectTuoLuoId))
        {
            // Top id 1 is the default pick, matching the only id that OnJsonInit seeds as
            // unlocked.
            PlayerPrefs.SetInt(DataEvents.SelectTuoLuoId, 1);
        }
        if (!PlayerPrefs.HasKey(DataEvents.Player_level))
        {
            PlayerPrefs.SetInt(DataEvents.Player_level, 1);
        }
        
        // Runs after the defaults so a top left in trial state 2 is relocked and the selection
        // falls back at startup.
        OnCleanTuoLuo();

    }

    /// <summary>
    /// 初始化json文件数据
    /// </summary>
    private static void OnJsonInit()
    {
        // Each table loads only while empty, so a second OnInitData call doesn't re-add IDs, which
        // Dictionary.Add would reject with an exception.
        if (cfg_EnemyBase_list.Count == 0)
        {
            var jsonAsset = (TextAsset)Resources.Load("DataConfigs/EnemyBase", typeof(TextAsset));
            if (jsonAsset.text != null)
            {
                JsonConfigs configs = JsonConvert.DeserializeObject<JsonConfigs>(jsonAsset.text);
                foreach (EnemyBase _data in configs.EnemyBase)
                {
                    cfg_EnemyBase_list.Add(_data.ID, _data);
                }
            }
        }
        if (cfg_nameBase_list.Count == 0)
        {
            var jsonAsset = (TextAsset)Resources.Load("DataConfigs/NameBase", typeof(TextAsset));
            if (jsonAsset.text != null)
            {
                JsonConfigs configs = JsonConvert.DeserializeObject<JsonConfigs>(jsonAsset.text);
                foreach (NameBase _data in configs.NameBase)
                {
                    cfg_nameBase_list.Add(_data.ID, _data);
                }
            }
        }
        if (cfg_tuoluobase_list.Count == 0)
        {
            var jsonAsset = (TextAsset)Resources.Load("DataConfigs/TuoLuoBase", typeof(TextAsset));
            if (jsonAsset.text != null)
            {
                JsonConfigs configs = JsonConvert.DeserializeObject<JsonConfigs>(jsonAsset.text);
                foreach (TuoLuoBase _data in configs.TuoLuoBase)
                {
                    cfg_tuoluobase_list.Add(_data.ID, _data);
                }
            }

        }


        // Ids 1 to 19 get a flag: 1 starts bought (1), the rest locked (0); flags already saved
        // are left alone.
        for (int i = 1; i < 20; i++)
        {

            if (!PlayerPrefs.HasKey(DataEvents.TuoLuoShopId_ + i))
            {
                if (i == 1)
                {
                    PlayerPrefs.SetInt(DataEvents.TuoLuoShopId_ + i, 1);
                }
                else
                {
                    PlayerPrefs.SetInt(DataEvents.TuoLuoShopId_ + i, 0);
                }

            }
        }
    }

    /// <summary>
    /// 清理陀螺自带的选中
    /// </summary>
    public static void OnCleanTuoLuo()
    {
        // Finds the first id from 2 up in trial state 2, relocks it to 0 and selects id - 1, e.g.
        // a trial on 5 makes 4 the selection; ShopPanel starts a trial only after checking that
        // the previous top is bought.
        for (int i = 1; i < 20; i++)
        {
            if (PlayerPrefs.HasKey(DataEvents.TuoLuoShopId_ + i) && i >= 2 && PlayerPrefs.GetInt(DataEvents.TuoLuoShopId_ + i) == 2)
            {
                PlayerPrefs.SetInt(DataEvents.SelectTuoLuoId, i - 1);
                PlayerPrefs.SetInt(DataEvents.TuoLuoShopId_ + i, 0);
                break;
            }
        }
    }

}
