/*
 * Settings panel with two toggle buttons for sound and vibration, each flipping a 0/1 flag in
 * PlayerPrefs. OnChangeAudioVitate then sets both buttons from the saved flags and starts or stops
 * audio to match; it also runs on show, so the buttons reflect the saved values each time. The
 * vibration flag is only stored here and is read by DataManager.OnVibrate.
 */
using FairyGUI;
using UnityEngine;
/// <summary>
/// 设置界面
/// </summary>
public class SetPanel : BasePanel { 

    private GButton btn_audio;
    private GButton btn_vitate;

    public SetPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager)
        : base(packageName, uiPanelType, uiManager)
    {
    }

    protected override void OnInitPanel()
    {
        contentPane.GetChild("btn_back").onClick.Add(()=> {
            ToOtherPanel(UIPanelType.MainPanel, true, false);
            AdsManager.Instance.UI_HideBanner();
        });
        btn_audio = contentPane.GetChild("btn_audio").asButton;
        btn_vitate = contentPane.GetChild("btn_vitate").asButton;
        btn_audio.onClick.Add(()=> {
            // Any value other than 1 counts as off, so a click from that state turns it on.
            if (PlayerPrefs.GetInt(DataEvents.Data_audio_state) == 1)
            {
                PlayerPrefs.SetInt(DataEvents.Data_audio_state, 0);
            }
            else
            {
                PlayerPrefs.SetInt(DataEvents.Data_audio_state, 1);
            }
            OnChangeAudioVitate();
        });
        btn_vitate.onClick.Add(()=> {
            if (PlayerPrefs.GetInt(DataEvents.Data_vitate_state) == 1)
            {
                PlayerPrefs.SetInt(DataEvents.Data_vitate_state, 0);
            }
            else
            {
                PlayerPrefs.SetInt(DataEvents.Data_vitate_state, 1);
            }
            OnChangeAudioVitate();
        });
    }

    protected override void OnShown()
    {
        OnScaleShow();
        OnChangeAudioVitate();
    }

    /// <summary>
    /// 改变音效和震动
    /// </summary>
    private void OnChangeAudioVitate()
    {
        if (PlayerPrefs.GetInt(DataEvents.Data_audio_state) == 1)
        {
            btn_audio.selected = true;
            // Runs on every show and every click, so PlayAudio is called again even when sound was
            // already on.
            GameManager.Instance.audioSourceManager.PlayAudio();
        }
        else
        {
            btn_audio.selected = false;
            GameManager.Instance.audioSourceManager.StopAudio();
        }
        if (PlayerPrefs.GetInt(DataEvents.Data_vitate_state) == 1)
        {
            btn_vitate.selected = true;
        }
        else
        {
            btn_vitate.selected = false;
        }
    }
}
