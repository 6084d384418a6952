/*
 * Gives this object one audio source for the prop drop clip and one for each coin clip. Play takes
 * a coin index, so it must be below the coin clip count, which AudioDatas loads as three.
 */
using UnityEngine;

/// <summary>
/// 金币音效: 掉落, 以及按编号播放的吃金币音效
/// </summary>
public class AudioCoinManger : ControllerSingleton<AudioCoinManger>
{
    private CALNELIA.Audio.mAudio _drop;
    private CALNELIA.Audio.mAudio[] _coins;

    void Awake()
    {
        CALNELIA.Audio.AudioDatas data = ManageTemplate<CALNELIA.Audio.AudioDatas>.Instance;
        _drop = new CALNELIA.Audio.mAudio(gameObject, false, data.PropDrop);
        // The coin sources follow the order of data.Coin, so Play(0) uses Coin0, Play(1) uses
        // Coin1, and so on.
        _coins = new CALNELIA.Audio.mAudio[data.Coin.Length];
        for (int i = 0; i < _coins.Length; i++)
            _coins[i] = new CALNELIA.Audio.mAudio(gameObject, false, data.Coin[i]);
    }

    public void Drop()
    {
        _drop.Play();
    }

    public void Play(int id)
    {
        _coins[id].Play();
    }
}
