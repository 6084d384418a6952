/*
 * Wraps a clip and loop flag set on the object in one mAudio, and forwards play and volume calls
 * to it.
 */
using UnityEngine;

/// <summary>
/// 物体上的一个简单音效, 音效在场景中指定
/// </summary>
public class SoundSimple : MonoBehaviour
{
    public AudioClip _clip;
    public bool _loop;

    private CALNELIA.Audio.mAudio _audio;

    void Awake()
    {
        // The source is built in Awake, so changes to _clip or _loop made after Awake do not reach
        // it.
        _audio = new CALNELIA.Audio.mAudio(gameObject, _loop, _clip);
    }

    public void Play()
    {
        _audio.Play();
    }

    public void SetVolume(float volume)
    {
        _audio.SetVolume(volume);
    }
}
