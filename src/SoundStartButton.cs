/*
 * Adds one source with the start-button clip to this object in Awake, and plays it on request
 * while sound is on.
 */
using UnityEngine;

/// <summary>
/// 开始按钮音效
/// </summary>
public class SoundStartButton : MonoBehaviour
{
    private CALNELIA.Audio.mAudio _audio;

    void Awake()
    {
        _audio = new CALNELIA.Audio.mAudio(gameObject, false, ManageTemplate<CALNELIA.Audio.AudioDatas>.Instance.StartButton);
    }

    public void Play()
    {
        _audio.Play();
    }
}
