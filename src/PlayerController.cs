/*
 * Builds the player top and spawns the enemy wave for a match, and holds the counters the battle
 * UI reads. OnEnterGame destroys the last match's enemies and resets the kill count. It then sets
 * totalCount from stored wins, recreates the player, and restarts the OnGameReset coroutine. That
 * coroutine scales the arena to the enemy count and spawns one enemy every 0.5 to 0.8 s, updating
 * atCount and atDiRenName as it goes. GameLink reads those values through the getters, and
 * GameFirePanel reads fire_enemy_number and totalCount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance, which GetInstance returns.
    /// </summary>
    private static PlayerController instance;
    public GameObject player;



    //生成的角色数量 限制最高20
    public int totalCount = 0;
    //当前生成的角色数量
    public int atCount = 0;

    //生成的敌人陀螺名称
    public string atDiRenName;

    //角色初始攻击力
    public float player_attack;
    //角色初始后座力
    public float player_houzuili;

    /// <summary>
    /// Created on first use by OnPlayerEffect and attached as a child of the player.
    /// </summary>
    public GameObject shengji_effect;
    public GameObject play_scene;

    //击杀敌人数量
    public int fire_enemy_number = 0;

    //场上敌人陀螺对象列表
    public List<GameObject> enemy_list;
    public static PlayerController GetInstance()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }



    public void OnEnterGame()
    {

        //销毁敌人对象
        if (enemy_list != null)
        {
            for (int i = 0; i < enemy_list.Count; i++)
            {
                // Each enemy GameObject is destroyed before the list is cleared. Clearing alone
                // would leave the old enemies in the scene.
                Destroy(enemy_list[i]);
            }

            enemy_list.Clear();
        }

        fire_enemy_number = 0;

        //20为上限  数量=2+胜场/3向下取整
        totalCount = 2 + (PlayerPrefs.GetInt(DataEvents.SuccessNumber) / 3);
        atCount = 0;

        //创建玩家数据
        OnCreatePlayer();
        // Enemies appear over time; atCount rises with each one, and GameLink polls it. A wave
        // still spawning from the last match is stopped first.
        StopAllCoroutines();
        StartCoroutine(OnGameReset());
    }

    /// <summary>
    /// 生成玩家
    /// </summary>
    public void OnCreatePlayer()
    {
        
        // Destroying the old player also destroys children such as shengji_effect. Unity's null
        // check then treats that field as null, so OnPlayerEffect builds a new effect on the new
        // player.
        if (player)
            Destroy(player);
        // The stored selected id is used directly as an index into cfg_tuoluobase_list.
        TuoLuoBase tuoLuoBase = DataManager.cfg_tuoluobase_list[GameManager.Instance.selectTuoLuoId];



        player_attack =  tuoLuoBase.PlayerForce;
        player_houzuili = tuoLuoBase.EnemyForce;


        player = new GameObject("Player");
        player.tag = "Player";
        player.AddComponent<PlayerColl>();
        // The prefab path is built from the config ID; for example, ID 3 loads NewPrefabs/tuoluo3.
        // The model is a child object, so AutoRotate spins it while the physics root stays
        // unrotated.
        GameObject res = GameObject.Instantiate(Resources.Load<GameObject>("NewPrefabs/tuoluo"+ tuoLuoBase.ID ));
        res.transform.SetParent(player.transform);
        res.transform.localPosition = Vector3.zero;
        res.AddComponent<AutoRotate>().z =500;

        res.transform.localScale = Vector3.one * 2;

        player.transform.position = Vector3.zero + new Vector3(0, 2, 0);
        player.AddComponent<SphereCollider>().center = new Vector3(0, 0.5f, 0);

        // freezeRotation keeps the physics body upright. The visible spin comes only from
        // AutoRotate on the child model.
        player.AddComponent<Rigidbody>().freezeRotation = true;


        player.transform.localScale = Vector3.one;

       GameObject trail = GameObject.Instantiate(Resources.Load<GameObject> ("Effects/TuoWei1"));
        trail.transform.SetParent(player.transform);
        trail.transform.localPosition = new Vector3(0,0.25f, 0);
        trail.transform.localScale = trail.transform.localScale * 2;

        GameObject headBar = new GameObject("HeadBar");
        headBar.transform.SetParent(player.transform);
        headBar.transform.localPosition = new Vector3(0, 1f, 0);
        // Looked up by name right after creation, so this finds the headBar object built just
        // above.
        FairyGUI.UIPanel uI3DPanel = player.transform.Find("HeadBar").gameObject.AddComponent<FairyGUI.UIPanel>();
        uI3DPanel.packageName = "Res_Common";
        uI3DPanel.componentName = "HeadBar";

        uI3DPanel.transform.SetParent(player.transform);
        // A world-space FairyGUI panel scaled to 0.002 and rotated 90 degrees about X, placed 0.8
        // above the top.
        uI3DPanel.container.renderMode = RenderMode.WorldSpace;
        uI3DPanel.container.scale = Vector2.one * 0.002f;
        uI3DPanel.container.rotationX = 90;
        uI3DPanel.transform.localPosition = new Vector3(0, 0.8f, 0);

        // The player name is wrapped in a color tag, using the selected top's Color entry from
        // config.
        uI3DPanel.ui.GetChild("title").text = "[color=#"+ DataManager.cfg_tuoluobase_list[PlayerPrefs.GetInt(DataEvents.SelectTuoLuoId)].Color+"]"+ PlayerPrefs.GetString(DataEvents.Player_Name) + "[/color]";
    }

    /// <summary>
    /// 游戏重置数据
    /// </summary>
    public IEnumerator OnGameReset()
    {


        List<Vector3> list_vec = ScenePos.GetInstance().list_vec;
        // Applies the 20 cap to the count set in OnEnterGame. For example, 9 wins give 2+3=5
        // enemies, and 60 wins give 22, which is capped to 20.
        totalCount = totalCount >= 20 ? 20 : totalCount;

    
        // Arena scale steps up with the enemy count. For example, 7 enemies give 2, 12 give 5 and
        // 20 give 9. With 2 or 3 enemies no branch matches and the scale is left as it was.
        if (totalCount >= 20) { play_scene.transform.localScale = Vector3.one * 9f; }
        else if (totalCount >= 18) { play_scene.transform.localScale = Vector3.one * 8f; }
        else if (totalCount >= 16) { play_scene.transform.localScale =Vector3.one * 7f; }
        else if (totalCount >= 14) { play_scene.transform.localScale = Vector3.one * 6f; }
        else if (totalCount >= 12) { play_scene.transform.localScale = Vector3.one * 5f; }
        else if (totalCount >= 10) { play_scene.transform.localScale = Vector3.one * 4f; }
        else if (totalCount >= 8) { play_scene.transform.localScale = Vector3.one * 3f; }
        else if (totalCount >= 6) { play_scene.transform.localScale = Vector3.one * 2f; }
         else if (totalCount >= 4) { play_scene.transform.localScale = Vector3.one * 1.5f; }

        yield return new WaitForSeconds(0.1f);

        //生成（敌人）陀螺
        for (int i = 0; i < totalCount; i++)
        {
            // Each spawn waits a random 0.5 to 0.8 s, so a 10-enemy wave takes about 5 to 8 s
            // after the first 0.1 s wait.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 0.8f));
            // A 1-based progress count that GameLink reads. After the last spawn it equals
            // totalCount.
            atCount = (i+1);


            // The integer Range excludes 16, so only config entries 1 to 15 can be picked.
            string res_path = DataManager.cfg_EnemyBase_list[Random.Range(1, 16)].Prefab;



            GameObject enemy = new GameObject(res_path);
            enemy.tag = "Enemy";
            enemy.AddComponent<Rigidbody>();
            // Only X and Z rotation are frozen, so an enemy body can still turn about Y, unlike
            // the player, whose rotation is fully frozen.
            enemy.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
            enemy.AddComponent<SphereCollider>();
            enemy.GetComponent<SphereCollider>().center = new Vector3(0, 0.5f, 0);
            enemy.GetComponent<SphereCollider>().radius = 0.5f;

            GameObject model = Instantiate(Resources.Load("NewPrefabs/" + res_path, typeof(GameObject))) as GameObject;
            model.transform.SetParent(enemy.transform);
            model.AddComponent<AutoRotate>().z = 500;
            model.transform.localPosition = Vector3.zero;
            model.transform.localScale = Vector3.one*2;
            
            // Each enemy spawns at a random point from ScenePos, raised by 1. Points can repeat
            // between enemies.
            enemy.transform.position = list_vec[Random.Range(0, list_vec.Count)] + new Vector3(0, 1, 0);
            
            enemy.transform.localScale = Vector3.one;
            enemy.AddComponent<MoveEnemy>();

            GameObject trail = GameObject.Instantiate(Resources.Load<GameObject>("Effects/TuoWei2"));
            trail.transform.SetParent(enemy.transform);
            trail.transform.localPosition = new Vector3(0, 0.2f, 0);
            trail.transform.localScale = trail.transform.localScale * 2;


            GameObject headBar = new GameObject("HeadBar");
            headBar.transform.SetParent(enemy.transform);
            FairyGUI.UIPanel uI3DPanel = enemy.transform.Find("HeadBar").gameObject.AddComponent<FairyGUI.UIPanel>();
            uI3DPanel.packageName = "Res_Common";
            uI3DPanel.componentName = "HeadBar";

            uI3DPanel.transform.SetParent(enemy.transform);
            uI3DPanel.container.renderMode = RenderMode.WorldSpace;
            uI3DPanel.container.scale = Vector2.one * 0.002f;
            uI3DPanel.container.rotationX = 90;
            uI3DPanel.transform.localPosition = new Vector3(0, 0.8f, 0);

        

            if (uI3DPanel.ui.GetChild("title") != null)
            {
                // Names are drawn from indexes 1 to Count-2, because the integer Range excludes
                // its maximum. atDiRenName keeps the latest enemy's name for GameLink.
                atDiRenName = DataManager.cfg_nameBase_list[Random.Range(1,DataManager.cfg_nameBase_list.Count-1)].Name_zh;
                uI3DPanel.ui.GetChild("title").text = atDiRenName;
            }

            // Tracked so the next OnEnterGame can destroy this enemy.
            enemy_list.Add(enemy);

          
        }
    }


    //获取总数
    public int GetTotalNumber() {
        return totalCount;
    }

    //获取当前数
    public int GetAtNumber() {
        return atCount;
    }

    //获取当前敌人名称
    public string GetDiRenName()
    {
        return atDiRenName;
    }

    public void OnPlayerEffect(bool b)
    {
        // Built once per player and hidden, so later calls reuse it.
        if(shengji_effect == null)
        {
            shengji_effect = GameObject.Instantiate(Resources.Load<GameObject>("Effects/Shengji"));
            shengji_effect.transform.SetParent(player.transform);
            shengji_effect.transform.localPosition = Vector3.zero+new Vector3(0,0.7f,0);
            shengji_effect.SetActive(false);
        }

        // Passing false only triggers the one-time creation. It does not hide or stop an effect
        // that is already playing.
        if (b)
        {
            if (!shengji_effect.activeSelf) { shengji_effect.SetActive(true); }
            shengji_effect.GetComponent<ParticleSystem>().Play();
        }
    }
}
