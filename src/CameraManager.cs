/*
 * Moves the main camera with DOTween between a start position and a battle position. During battle
 * it follows the player, keeping endVec as an offset from the player's x and z. OnMoveActionToGame
 * eases the camera to the battle position over one second, and only then turns on following and
 * InputManager's battle flag. OnMoveGameToAction turns following off and snaps the camera back to
 * the start position with a 60-degree field of view.
 */
using DG.Tweening;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    private static CameraManager instance;
    private Transform CameraMain;

    /// <summary>
    /// 相机初始位置
    /// </summary>
    [Header("相机初始位置")]
    public Vector3 startVec = new Vector3(0, 23, -17);
    /// <summary>
    /// 战斗位置
    /// </summary>
    [Header("战斗位置")]
    public Vector3 endVec = new Vector3(0, 10, -7);
    /// <summary>
    /// 胜利位置
    /// </summary>
    [Header("胜利位置")]
    public Vector3 successVec = new Vector3(0, 3, -2);
    public static CameraManager GetInstance()
    {
        return instance;
    }

    public bool isFollowPlayer;
    // Use this for initialization

    private void Awake()
    {
        instance = this;
        isFollowPlayer = false;
        // Camera.main needs a camera tagged MainCamera to exist when Awake runs.
        CameraMain = Camera.main.transform;
    }

    void Update()
    {
        if (isFollowPlayer)
        {
            // The height always comes from endVec. A player at (3, 0, 5) gives a target of (3, 10,
            // -2).
            Vector3 vec = endVec + new Vector3(PlayerController.GetInstance().player.transform.position.x, 0, PlayerController.GetInstance().player.transform.position.z);
            // A new 0.1 second tween starts every frame, so the camera trails the player smoothly.
            CameraMain.DOMove(vec, 0.1f);
        }



    }


    /// <summary>
    /// 游戏开始 发射炮筒时候  移动镜头
    /// </summary>
    public void OnMoveActionToGame()
    {
        // Battle input is enabled only after the move ends, so nothing reacts to the battle flag
        // while the camera is moving.
        CameraMain.DOLocalMove(endVec, 1).OnComplete(() =>
        {
            isFollowPlayer = true;
            Debug.Log("<color=red>//镜头完成后  显示battle</color>");
            InputManager.GetInstance().isBattle = true;
        });
    }

    /// <summary>
    /// 发射结束 主角移动到中间 镜头返回到初始位置   然后抛出  切换创建角色  可以玩游戏
    /// </summary>
    public void OnMoveGameToAction()
    {
        // Following stops first, so Update starts no further move tweens after the camera heads
        // back.
        isFollowPlayer = false;
        CameraMain.DOLocalMove(startVec, 0.1f).OnComplete(() =>
        {
            Debug.Log("<color=red>战斗初始化位置=========</color>");
        });
        CameraMain.GetComponent<Camera>().DOFieldOfView(60, 0.1f);
    }
 
}
