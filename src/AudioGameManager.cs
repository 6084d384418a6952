/*
 * Keeps a list of audio sources that are still sounding and drops finished ones.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具的音效放在这个物体上, 道具销毁后音效仍能播完; 播完后从列表移除
/// </summary>
public class AudioGameManager : ControllerSingleton<AudioGameManager>
{
    private List<CALNELIA.Audio.mAudio> _audioList = new List<CALNELIA.Audio.mAudio>();

    void Update()
    {
        // This runs every frame, so a source leaves the list in the first Update after it stops
        // playing.
        _audioList.RemoveAll(a => !a.IsPlay());
    }

    public void AddAudioList(CALNELIA.Audio.mAudio audio)
    {
        // The Contains check keeps one list entry per source when the same source is added twice.
        if (!_audioList.Contains(audio))
            _audioList.Add(audio);
    }
}
