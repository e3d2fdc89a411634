using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 退出游戏
/// </summary>
public class ExitGame : MonoBehaviour
{
    private bool fading = false;
    private float startFadingTime = 0f;
    private float time_f;
    void Start()
    {
        time_f = 0;
        // Passing the component still keeps its whole GameObject alive across scene loads.
        DontDestroyOnLoad(this);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The first Escape press starts a 0.5 second window. A second press inside it quits.
            // startFadingTime only serves as the "armed" flag, and time_f measures the window.
            if (startFadingTime == 0f)
            {

                startFadingTime = Time.time;

                fading = true;
            }
            else
            {

                Debug.Log("退出游戏");


                Application.Quit();
            }

        }
        if (fading)
        {
            time_f += Time.deltaTime;
            if (time_f > 0.5f)
            {
                startFadingTime = 0f;
                time_f = 0;
                fading = false;
            }
        }
    }
}
