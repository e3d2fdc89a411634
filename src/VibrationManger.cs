/*
 * Kept across scene loads. When the stored vibration setting is 1, it vibrates the device through
 * NiceVibrations and plays the battle clip at the same time.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;

public class VibrationManger : MonoBehaviour
{

    private static VibrationManger instance;
    public static VibrationManger GetInstance()
    {
        return instance;
    }

    // Start is called before the first frame update
    void Start()
    {

        // Assigned in Start, not Awake, so GetInstance returns null to any caller that runs before
        // this Start.
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        MMVibrationManager.iOSInitializeHaptics();
    }

    public void TriggerVibrate() {
        if(PlayerPrefs.GetInt(DataEvents.Data_vitate_state) == 1)
        {
            MMVibrationManager.Vibrate();
            GameManager.Instance.audioSourceManager.OnPlayClip("Audio/battle", 100);
        }
    }
}
