/*
 * Fills a loading percentage and then loads scene index 1. enter_time grows by 60 per second, so
 * the scene load starts about 1.7 seconds after the first frame. isEnterGame makes sure LoadScene
 * is called only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 进入游戏
/// </summary>
public class EnterGame : MonoBehaviour
{
    private bool isEnterGame;
    private float enter_time;
    public Text txt_100;

    private void Awake()
    {
        enter_time = 0;
        isEnterGame = false;
        txt_100.text = "0%";
    }

    void Update()
    {
        if (!isEnterGame)
        {
            enter_time += (Time.deltaTime * 60);
            // The clamp keeps the label from showing more than 100%.
            enter_time = enter_time > 100 ? 100 : enter_time;
            txt_100.text = ((int)enter_time) + "%";
            if (enter_time >= 100)
            {
                isEnterGame = true;
                OnEnter();
            }
        }
    }

    private void OnEnter()
    {
        SceneManager.LoadScene(1);
        
    }
}
