/*
 * Battle HUD that shows kills against the enemy total, plays a kill badge when kills rise, and
 * moves to GameOverPanel at the end of a match. OnShown copies PlayerController's kill count into
 * fire_number, so only kills made after the panel opens play the badge. OnChangeTuoLuoNumber
 * refreshes the text and compares against that stored count each time it is called. OnSuccessUI
 * and OnFailedUI each set GameManager.Instance.success_failed before switching panels: 1 for a
 * win, 0 for a loss.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;


public class GameFirePanel : BasePanel
{
    /// <summary>
    /// Set in the constructor, so it holds the most recently built panel. UIManager.GameUIManager
    /// builds a new one for each match.
    /// </summary>
    public static GameFirePanel Instance;
    Transition t_up;

    //击杀的陀螺数量
    int fire_number;


    public GameFirePanel( string packageName,  UIPanelType uiPanelType,  UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {
        Instance = this;
    }

    protected override void OnInitPanel()
    {
        t_up = contentPane.GetTransition("t_up");



        //测试用-失败
        contentPane.GetChild("btn_failed").onClick.Add(delegate () {

            GameManager.Instance.success_failed = 0;
            ToOtherPanel(UIPanelType.GameOverPanel, false, true);
        });

        //测试用-成功
        contentPane.GetChild("btn_sucess").onClick.Add(delegate () {

            GameManager.Instance.success_failed = 1;
            ToOtherPanel(UIPanelType.GameOverPanel, false, true);
        });

    }

    protected override void OnShown()
    {
        GameManager.Instance.audioSourceManager.ChangeBGM(1, 60);

        // Sets the baseline for the badge check. The call to OnChangeTuoLuoNumber below then only
        // refreshes the text, because both counts are equal.
        fire_number = PlayerController.GetInstance().fire_enemy_number;

        CameraManager.GetInstance().OnMoveActionToGame();

        OnChangeTuoLuoNumber();

        AdsManager.Instance.OnStart(PlayerPrefs.GetInt(DataEvents.Player_level));
    }

    public void OnChangeTuoLuoNumber()
    {

        contentPane.GetChild("txt_info").text = "击杀:" + PlayerController.GetInstance().fire_enemy_number +
             "   敌人数量:" + PlayerController.GetInstance().totalCount;


        // Only a count above the stored baseline plays t_up. Repeated calls with the same kill
        // count only refresh the text.
        if (PlayerController.GetInstance().fire_enemy_number > fire_number)
        {
            fire_number = PlayerController.GetInstance().fire_enemy_number;
            // Badge art is capped at kill11. For example, 3 kills load kill3 and 14 kills load
            // kill11.
            int number = fire_number > 11 ? 11 : fire_number;
            contentPane.GetChild("n5").asButton.icon = ResPath.Res_Common + "kill" + number;
            t_up.Play();
        }
    }

    public void OnSuccessUI()
    {
        AdsManager.Instance.OnFinish(PlayerPrefs.GetInt(DataEvents.Player_level));

        // Halves game speed for the win zoom. The zoom's completion callback below sets it back to
        // 1.
        Time.timeScale = 0.5f;

        GameObject obj_effect = GameObject.Instantiate(Resources.Load<GameObject>("Effects/success_effect"));
        obj_effect.transform.position = PlayerController.GetInstance().player.transform.position + new Vector3(0, 1, -0.6f);

        GameManager.Instance.audioSourceManager.ChangeVolume(50);

        GameManager.Instance.audioSourceManager.OnPlayClip("Audio/success", 100);

        // Zooms the main camera's field of view to 30 over 0.3 s. Only after that finishes does
        // the camera stop following, the outcome get stored, and the over panel open 1.3 s later.
        Camera.main.transform.GetComponent<Camera>().DOFieldOfView(30, 0.3f).OnComplete(delegate
        {
            CameraManager.GetInstance().isFollowPlayer = false;

           
            Time.timeScale = 1f;
            GameManager.Instance.success_failed = 1;

            GTween.DelayedCall(1.3f).OnComplete(() =>
            {

                // The effect is left to live 3 more seconds after the panel switch.
                GameObject.Destroy(obj_effect, 3);
                ToOtherPanel(UIPanelType.GameOverPanel, false, true);

            });

            Debug.Log("胜利==============================");

        });
    }

    public void OnFailedUI()
    {

        AdsManager.Instance.OnFailed(PlayerPrefs.GetInt(DataEvents.Player_level));

        GameManager.Instance.audioSourceManager.ChangeVolume(50);
        GameManager.Instance.audioSourceManager.OnPlayClip("Audio/failed", 100);
        // Stops drag input from moving the player during the 0.5 s wait before the over panel.
        InputManager.GetInstance().isBattle = false;

        GTween.DelayedCall(0.5f).OnComplete(() =>
        {

            GameManager.Instance.success_failed = 0;
            ToOtherPanel(UIPanelType.GameOverPanel, false, true);
        });
    }
}
