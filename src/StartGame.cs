using UnityEngine;

public class StartGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

        OnWaitGame();

    }

    void OnWaitGame()
    {
        // Runs once per session; later loads find the persistent GameManager and skip this.
        if (GameManager.Instance == null)
        {
           

            DataManager.OnInitData();
            
            //加载游戏管理器
            GameObject.Instantiate(Resources.Load<GameObject>("GameManager"));            
        }
    }
}
