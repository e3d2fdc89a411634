/*
 * Drag-to-move control for the player top, active only while isBattle is true. Pressing the left
 * mouse button records an anchor point. Holding it moves the player along the screen offset from
 * that anchor, mapped onto the ground plane. Releasing it pushes the Rigidbody once in the last
 * direction. OnInputPhone runs the same three steps for the first touch, using forces instead of
 * translation.
 */
using UnityEngine;
using UnityEngine.Events;

public class InputManager : MonoBehaviour
{

    private static InputManager instance;

    private Vector3 startPosition = Vector3.zero;
    public float speed;
    public Vector3 Direction = Vector3.zero;
    private float move_speed = 0;

    public bool isBattle = false;
    public static InputManager GetInstance()
    {
        return instance;
    }

    private void Awake()
    {
        // Each new instance overwrites this, so GetInstance returns whichever instance ran Awake
        // last.
        instance = this;
    }
    

    // Start is called before the first frame update
    void Start()
    {
        isBattle = false;
        Direction = Vector3.zero;
        move_speed = 0;
        speed = 4f;
    }

    // Update is called once per frame
    void Update()
    {
        if(isBattle)
        {
                //按下鼠标左键（腾讯小游戏）
                if (Input.GetMouseButtonDown(0))
                {
                    startPosition = Input.mousePosition;
                }
                //长按持续拉动鼠标左键
                else if (Input.GetMouseButton(0))
                {
                    Vector3 direction = Input.mousePosition - startPosition;
                    // Screen x maps to world x and screen y to world z, so dragging up moves the
                    // top forward. For example, a drag from (100,100) to (130,140) gives
                    // (30,0,40).
                    Direction = new Vector3(direction.x, 0, direction.y);
                    move_speed = speed;

                    //这里是持续旋转的开始
                    if (Vector3.Distance(Direction, Vector3.zero) > 0.01f)
                    {

                        // The offset only sets the direction. Speed comes from move_speed after
                        // normalizing, so a long drag moves the top no faster than a short one.
                        PlayerController.GetInstance().player.transform.Translate(Direction.normalized * Time.deltaTime * move_speed);
                    }
                //拖动后松开左键
                }
                else if (Input.GetMouseButtonUp(0))
                {

                    // A single Force-mode push at 1.5 times speed, using the Direction from the
                    // last held frame.
                    PlayerController.GetInstance().player.GetComponent<Rigidbody>().AddForce(Direction.normalized * move_speed * 1.5f, ForceMode.Force);
                }

        }
       
    }
    void OnInputPhone()
    {
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            startPosition = Input.GetTouch(0).deltaPosition;
        }
        else if (Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            Vector3 direction = (Vector3)Input.GetTouch(0).deltaPosition - startPosition;
            Direction = new Vector3(direction.x, 0, direction.y);
            move_speed = speed;

            //这里是持续旋转的开始
            if (Vector3.Distance(Direction, Vector3.zero) > 0.2f)
            {

                // Unlike the mouse path, a held touch adds acceleration to the Rigidbody every
                // frame instead of translating it. It also needs an offset longer than 0.2 to act.
                PlayerController.GetInstance().player.GetComponent<Rigidbody>().AddForce(Direction.normalized * move_speed, ForceMode.Acceleration);
            }
        }
        else if (Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            PlayerController.GetInstance().player.GetComponent<Rigidbody>().AddForce(Direction.normalized * move_speed * 1.5f, ForceMode.Force);
        }
    }
}
