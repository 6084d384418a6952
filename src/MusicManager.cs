/*
 * Plays background music from the AudioDatas Music clips on one lazily created AudioSource that
 * survives scene loads. It remembers the current index and the previous one, so a temporary track
 * can hand back to the one before it.
 */
using UnityEngine;

/// <summary>
/// 背景音乐管理; 音乐只在 AudioGlobal.IsPlayMusic 打开时播放, 音源跨场景保留
/// </summary>
public class MusicManager : ManageTemplate<MusicManager>
{
    GameObject _ob;
    AudioSource _source;
    int _current = -1;
    int _last = -1;
    float _volume = 1;

    AudioSource Source
    {
        get
        {
            // The object is rebuilt whenever it is missing or destroyed. The new source gets the
            // saved volume and the current clip, so the settings carry over.
            if (_ob == null)
            {
                _ob = new GameObject("__MusicManager__");
                Object.DontDestroyOnLoad(_ob);
                _source = _ob.AddComponent<AudioSource>();
                _source.volume = _volume;
                if (_current >= 0) _source.clip = ManageTemplate<CALNELIA.Audio.AudioDatas>.Instance.Music[_current];
            }
            return _source;
        }
    }

    public void SetMusic(int id, bool loop)
    {
        // 同一首正在播放时不重新开始
        if (id == _current && Source.isPlaying) return;
        // _last changes only when the track changes. Asking again for the same track, for example
        // after a non-looping clip ends, restarts it and keeps the previous one.
        if (id != _current)
        {
            _last = _current;
            _current = id;
        }
        Source.clip = ManageTemplate<CALNELIA.Audio.AudioDatas>.Instance.Music[id];
        Source.loop = loop;
        // The clip and loop flag are set even when music is off, so SoundSwitch(false) can start
        // it later.
        if (AudioGlobal.IsPlayMusic) Source.Play();
    }

    /// <summary>
    /// 回到 id 之前播放的音乐 (id 不是当前音乐时不变)
    /// </summary>
    public void SetToLastMusic(int id)
    {
        // For example, with menu music 0 playing, SetMusic(2, ...) makes _last 0 and _current 2.
        // SetToLastMusic(2) then plays 0 looped and makes _last 2.
        if (_current == id && _last >= 0) SetMusic(_last, true);
    }

    public void SetSoundVolume(float volume)
    {
        _volume = volume;
        Source.volume = volume;
    }

    public void Pause(bool isPause)
    {
        if (isPause) Source.Pause();
        else Source.UnPause();
    }

    /// <summary>
    /// off 为 true 时关闭音乐, 否则打开; 保存到本地
    /// </summary>
    public void SoundSwitch(bool off)
    {
        AudioGlobal.IsPlayMusic = !off;
        if (off) Source.Stop();
        else if (_current >= 0) Source.Play();
    }
}
