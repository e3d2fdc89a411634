/*
 * Handles the player falling and gliding after a swipe. Touching the Plane reports failure.
 * Releasing the mouse starts a glide along InputManager's Direction, and pressing again stops it.
 */
using UnityEngine;
/// <summary>
/// 人物碰撞类
/// </summary>
public class PlayerColl : MonoBehaviour
{
    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Plane")
        {
            GameFirePanel.Instance.OnFailedUI();
        }
    }
    private bool ismove;
    float speed = 0;
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ismove = false;
        }
        if (Input.GetMouseButtonUp(0))
        {
            ismove = true;
            // Speed restarts at 1 on each release and drops by 0.5 per second, reaching 0 after
            // two seconds.
            speed = 1;
        }
        if (ismove && InputManager.GetInstance().isBattle)
        {
            Vector3 vec = InputManager.GetInstance().Direction;
            //移动角色
            speed -= Time.deltaTime * 0.5f;
            speed = speed < 0 ? 0 : speed;
            // Translate moves in the player's local space. One second after release the speed is
            // 0.5.
            transform.Translate(vec.normalized * Time.deltaTime * speed);
        }
    }
}
