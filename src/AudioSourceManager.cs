/*
 * Controls background music on GameManager's AudioSource and plays short sound effects under an
 * "Audios" parent object. A saved Data_audio_state of 1 means sound is on. ChangeBGM sets the clip
 * and volume and then applies that saved state, so music is paused at once when sound is off.
 * Pausing and resuming also cover the latest effect source and set FairyGUI's UI volume to 0 or
 * 0.3.
 */
using UnityEngine;

/// <summary>
/// 音频管理
/// </summary>
public class AudioSourceManager
{
    private Transform parent;
    private GameManager _gameManager;
    public AudioSourceManager(GameManager gameManager)
    {
        _gameManager = gameManager;
        // The parent object is created in whatever scene is loaded when the manager is built.
        parent = new GameObject("Audios").transform;
    }

    public void ReadAudioState()
    {
        if (PlayerPrefs.GetInt(DataEvents.Data_audio_state) == 1)
        {
            PlayAudio();
        }
        else
        {
            StopAudio();
        }
    }
    public void ChangeVolume(int value)
    {
        // Takes a percentage: 50 gives a volume of 0.5.
        _gameManager.audioSource.volume = value / 100f;
    }
    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="index"></param>
    /// <param name="value"></param>
    public void ChangeBGM(int index, int value)
    {
        // With an empty clip array the current clip is kept. Otherwise index must be a valid
        // position in AudioClips.
        if (_gameManager.AudioClips.Length != 0)
        {
            _gameManager.audioSource.clip = _gameManager.AudioClips[index];
            _gameManager.audioSource.loop = true;
            _gameManager.audioSource.Play();
        }
        ChangeVolume(value);
        // Runs after Play, so a saved "off" state pauses the new track right away.
        ReadAudioState();
    }
    /// <summary>
    /// 关闭音乐
    /// </summary>
    public void StopAudio()
    {
        if (_gameManager.audioSource.isPlaying)
        {
            _gameManager.audioSource.Pause();
            // Unity treats a destroyed effect source as null here, so an expired effect is
            // skipped.
            if (audioSourceClip != null)
            {
                audioSourceClip.Pause();
            }

        }
        FairyGUI.Stage.inst.soundVolume = 0;
    }
    /// <summary>
    /// 播放音乐
    /// </summary>
    public void PlayAudio()
    {
        if (!_gameManager.audioSource.isPlaying)
        {
            _gameManager.audioSource.Play();
            if (audioSourceClip != null)
            {
                audioSourceClip.Play();
            }

        }
        FairyGUI.Stage.inst.soundVolume = 0.3f;
    }
    /// <summary>
    /// Only the most recent effect is tracked. Earlier ones still playing are not paused.
    /// </summary>
    private AudioSource audioSourceClip;
    public void OnPlayClip(string clipPath, float volume)
    {
        // Effects play only while music is playing, so with sound off no effect source is created.
        if (_gameManager.audioSource.isPlaying)
        {
            audioSourceClip = new GameObject().AddComponent<AudioSource>();
            audioSourceClip.volume = volume;
            audioSourceClip.clip = Resources.Load<AudioClip>(clipPath);
            audioSourceClip.Play();
            audioSourceClip.transform.SetParent(parent);
            // The object destroys itself once the clip's length has elapsed.
            Object.Destroy(audioSourceClip.gameObject, audioSourceClip.clip.length);
        }
    }
}
