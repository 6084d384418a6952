/*
 * Builds three audio sources on this object and plays them by the ID enum, which is cast straight
 * to an array index.
 */
using UnityEngine;

/// <summary>
/// 吃东西的音效: 掉落, 吃, 吃完
/// </summary>
public class AudioEatManager : ControllerSingleton<AudioEatManager>
{
    public enum ID { Drop, Eat, Die }

    private CALNELIA.Audio.mAudio[] _audios;

    void Awake()
    {
        CALNELIA.Audio.AudioDatas data = ManageTemplate<CALNELIA.Audio.AudioDatas>.Instance;
        // 按 ID 的顺序
        _audios = new CALNELIA.Audio.mAudio[] {
            new CALNELIA.Audio.mAudio(gameObject, false, data.PropDrop),
            new CALNELIA.Audio.mAudio(gameObject, false, data.Coin[0]),
            new CALNELIA.Audio.mAudio(gameObject, false, data.PropDie),
        };
    }

    public void Play(ID id)
    {
        // The cast relies on the enum values matching the array order: Drop 0 is the drop clip,
        // Eat 1 is the first coin clip and Die 2 is the die clip.
        _audios[(int)id].Play();
    }
}
