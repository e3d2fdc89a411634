/*
 * Spins the object every frame at x, y, z degrees per second in local space; with isRandom, one
 * factor between 1 and 6 scales that rate and the start angles, and rotation is in world space.
 */
using UnityEngine;
/// <summary>
/// 自动旋转
/// </summary>
public class AutoRotate : MonoBehaviour
{
    public float x, y, z;
    public bool isRandom;

    float ran;

    void Start ()
    {
        ran = Random.Range(1f, 6f);
        if (isRandom)
        {
            transform.localEulerAngles = new Vector3(x * ran, y * ran, z * ran);
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (isRandom)
        {
            transform.Rotate(new Vector3(x * ran, y * ran, z * ran) * Time.deltaTime, Space.World);
        }
        else
        {
            transform.Rotate(new Vector3(x, y, z) * Time.deltaTime, Space.Self);
        }
    }
}
