/*
 * Drives an enemy during battle: it picks targets, tweens toward them, reacts to bumps and removes
 * itself when it falls. isMove is the flag shared by the timers, the collision handlers and
 * Update. Update starts one tween each time the flag is set and then clears it. A bump from the
 * player marks the enemy as the player's kill. When the enemy later touches the Plane or any
 * trigger, CheckEnemyNumber rewards the player and may end the round.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
/// <summary>
/// 移动控制器
/// </summary>
public class MoveEnemy : MonoBehaviour
{


    /// <summary>
    /// 决定敌人是否开始寻路怪物
    /// </summary>
    public bool isMove = false;


    private Vector3 Direction;

    /// <summary>
    /// Set to 1 after a bump from the player and to 0 after a bump from another enemy. It decides
    /// whether the player gets credit for the kill.
    /// </summary>
    private int enemy_or_player;

    /// <summary>
    /// Set only on touching the Plane; it stops both timers from setting isMove again.
    /// </summary>
    private bool isdie;

    private Vector3 tar_vec;

    // Start is called before the first frame update
    void Start()
    {
        isdie = false;
        enemy_or_player = 0;
        // The repeat interval is drawn once, so each enemy keeps its own fixed rhythm of 2 to 4
        // seconds.
        InvokeRepeating("OnAddForce", 1, UnityEngine.Random.Range(2f, 4f));
        // Starting after 5 seconds, this sets the flag again every 3 seconds so an enemy that has
        // stopped starts moving.
        InvokeRepeating("OnCheckMove", 5, 3);
    }
    private void OnAddForce()
    {
        if (!isdie)
        {
            isMove = true;
            // The index is drawn even when the player branch is taken.
            int index = UnityEngine.Random.Range(0, ScenePos.GetInstance().list_vec.Count);
            // Range(0, 100) yields 0 to 99, so values 81 to 99 send the enemy at the player, a 19%
            // chance.
            if (UnityEngine.Random.Range(0, 100) > 80)
            {
                tar_vec = PlayerController.GetInstance().player.transform.position;
            }
            else
            {
                tar_vec = ScenePos.GetInstance().list_vec[index];
            }
            Direction = (tar_vec - transform.position);
            // The target's height is set to the enemy's own, so the move stays level.
            tar_vec.y = transform.position.y;
            Direction.y = 0;


        }

    }
    /// <summary>
    /// 停止移动时恢复移动
    /// </summary>
    private void OnCheckMove()
    {
        if (!isMove && !isdie)
        {
            isMove = true;
        }
    }
    void Update()
    {
        if (isMove && InputManager.GetInstance().isBattle)
        {
            // Because the tween is speed-based, 2 is units per second: a target 10 units away
            // takes 5 seconds to reach.
            transform.DOMove(tar_vec, 2).SetSpeedBased(true).OnComplete(() =>
            {
                if (UnityEngine.Random.Range(0, 100) > 80)
                {
                    tar_vec = PlayerController.GetInstance().player.transform.position;
                    Direction = (tar_vec - transform.position);
                    tar_vec.y = transform.position.y;
                    Direction.y = 0;
                }
                else
                {
                    // The fixed bound of 37 needs list_vec to hold at least 37 points.
                    tar_vec = ScenePos.GetInstance().list_vec[UnityEngine.Random.Range(0, 37)];
                    Direction = (tar_vec - transform.position);
                    tar_vec.y = transform.position.y;
                    Direction.y = 0;
                }
            });

            // Clearing the flag means only one tween starts until a timer or a bump's delayed call
            // sets it again.
            isMove = false;
        }
    }


    private void OnCollisionEnter(Collision collision)
    {
        if (InputManager.GetInstance().isBattle)
        {
            if (collision.collider.tag == "Player")
            {
                enemy_or_player = 1;
                // Stops this enemy's own move only; other enemies' moves and camera moves go on.
                DOTween.Kill(transform);
                // The push points from the contact point toward this enemy. For example,
                // player_attack 2 gives an impulse of 3.
                Vector3 push = transform.position - collision.contacts[0].point;
                Direction = push;
                push.y = 0;
                float f = 1.5f;
                float buli = PlayerController.GetInstance().player_attack * f;
                transform.GetComponent<Rigidbody>().AddForce(push.normalized * buli, ForceMode.Impulse);

                // The player recoils the other way with player_houzuili times 1.5.
                float fanzuoyong = PlayerController.GetInstance().player_houzuili * f;
                PlayerController.GetInstance().player.GetComponent<Rigidbody>().AddForce(-push.normalized * fanzuoyong, ForceMode.Impulse);
                //系统默认可以无缝衔接推动玩家  因为0代表一直碰撞  但是不能直接添加 还是需要延迟
                isMove = false;
                // After 0.3 seconds the enemy starts moving again. The call ignores
                // Time.timeScale.
                DOVirtual.DelayedCall(0.3f, () =>
                {
                    isMove = true;
                }, true);
                GameObject effect = Instantiate(Resources.Load<GameObject>("Effects/Fire1"));
                effect.transform.position = collision.contacts[0].point;
                Destroy(effect, 1f);
                VibrationManger.GetInstance().TriggerVibrate();
            }
            else if (collision.collider.tag == "Enemy")
            {
                enemy_or_player = 0;
                DOTween.Kill(transform);
                Direction = transform.position - collision.contacts[0].point;
                Direction.y = 0;
                // An enemy-to-enemy bump uses a fixed impulse, whatever the player's stats are.
                float f = 2.6f;
                transform.GetComponent<Rigidbody>().AddForce(Direction.normalized * f, ForceMode.Impulse);
                //系统默认可以无缝衔接推动玩家  因为0代表一直碰撞  但是不能直接添加 还是需要延迟
                isMove = false;
                DOVirtual.DelayedCall(0.3f, () =>
                {
                    isMove = true;
                }, true);
                VibrationManger.GetInstance().TriggerVibrate();
                GameObject effect = Instantiate(Resources.Load<GameObject>("Effects/Fire2"));
                effect.transform.position = collision.contacts[0].point;
                Destroy(effect, 1f);
            }
            // This is checked separately from the tag branches above. Landing on the Plane counts
            // as a death without the death effect.
            if (collision.collider.tag == "Plane")
            {
                isdie = true;
                CheckEnemyNumber();
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Any trigger kills the enemy, whatever its tag. The sphere collider is turned off so the
    /// death cannot register twice.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (InputManager.GetInstance().isBattle)
        {
            //stop  
            isMove = false;
            Debug.Log(" other  ==== " + other.tag);
            GetComponent<SphereCollider>().enabled = false;
            DOTween.Kill(transform);
            GameObject effect = Instantiate(Resources.Load<GameObject>("Effects/Die"));
            effect.transform.position = transform.position + new Vector3(0, 0.5f, 0);
            Destroy(effect, 2f);
            CheckEnemyNumber();
            gameObject.SetActive(false);

        }
    }

    private void CheckEnemyNumber()
    {
        // Every death counts down the enemies left, whoever caused it.
        PlayerController.GetInstance().totalCount--;
        if (enemy_or_player == 1)
        {
            PlayerController.GetInstance().fire_enemy_number++;
            // The player grows by 0.2 per credited kill while its x scale is under 4, so 3.9
            // becomes 4.1 and then growth stops.
            if (PlayerController.GetInstance().player.transform.localScale.x < 4)
            {
                PlayerController.GetInstance().player.transform.localScale += Vector3.one * 0.2f;
            }
            // The clip number stops rising at 11: a 14th kill plays "Audio/11kill".
            int number = PlayerController.GetInstance().fire_enemy_number > 11 ? 11 : PlayerController.GetInstance().fire_enemy_number;
            GameManager.Instance.audioSourceManager.OnPlayClip("Audio/" + number + "kill", 100);
            PlayerController.GetInstance().player_attack += 0.3f;
            PlayerController.GetInstance().player_houzuili += 0.1f;
            PlayerController.GetInstance().OnPlayerEffect(true);
        }

        // The last death freezes the player, turns off battle input and shows the success UI.
        if (PlayerController.GetInstance().totalCount <= 0)
        {
            Debug.Log("镜头运动");
            PlayerController.GetInstance().player.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
            InputManager.GetInstance().isBattle = false;

            GameFirePanel.Instance.OnSuccessUI();
        }
        GameFirePanel.Instance.OnChangeTuoLuoNumber();
    }
}
