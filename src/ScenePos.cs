using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 地点 缓存
/// </summary>
public class ScenePos : MonoBehaviour
{
    /// <summary>
    /// 单例模式 随机地点
    /// </summary>
    private static ScenePos instance;
    public List<Vector3> list_vec;
    public static ScenePos GetInstance()
    {
        return instance;
    }
    private void Awake()
    {
        // Assigned in Awake so other scripts can reach it early. list_vec is only filled in Start,
        // so it stays empty until then.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // World positions are captured once and appended to the serialized list. Moving the
            // children later changes nothing.
            list_vec.Add(transform.GetChild(i).position);
        }
    }


}
