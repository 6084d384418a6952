/*
 * Runs a timed lock with a visible countdown. The first mHPLockStart call opens the panel,
 * switches the music and turns off PlayerHeadCollider checking, and later calls during the lock
 * award score and gold instead. Each Event_Countdown call lowers the counter and updates the text
 * and fill. At the end it closes the panel and restores checking and the previous music. mGetStart
 * and mGetEnd expose the phase.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownPanel : ControllerSingleton<CountdownPanel>
{
    private bool _isStart, _isEnd;

    public Animator _ani;
    public Text _txt;
    public Image _img;

    /// <summary>
    /// Ticks per lock; Event_Countdown also sets it back to 20 when a lock ends.
    /// </summary>
    public int _count = 20;
    /// <summary>
    /// Remaining ticks, shown as text and divided by _count for the fill ratio.
    /// </summary>
    private int _temp;

    private CALNELIA.Audio.AudioDatas _audioData;
    private MusicManager _music;
    private CALNELIA.Audio.mAudio _audioCoin;
    private CALNELIA.Audio.mAudio[] _audios;

    private void Awake()
    {
        _isEnd = _isStart = false;
        _txt.text = _count.ToString();
        _temp = _count;

        _audioData = ManageTemplate<CALNELIA.Audio.AudioDatas>.Instance;
        _music = ManageTemplate<MusicManager>.Instance;
        _audioCoin = new CALNELIA.Audio.mAudio(gameObject, false, _audioData.Coin[1]);

        _audios = new CALNELIA.Audio.mAudio[] {
            new CALNELIA.Audio.mAudio(gameObject, false, _audioData.Lock[0]),
            new CALNELIA.Audio.mAudio(gameObject, false, _audioData.Lock[1]),
            new CALNELIA.Audio.mAudio(gameObject, false, _audioData.Lock[2]),
        };
    }

    public void Event_Countdown()
    {
        // Ticks that arrive while the game is paused are dropped, not queued.
        if (ControllerSingleton<GameMain>.Instance.mPause) return;

        // Post-decrement: starting from 20, the ticks show 19 down to 0, with fills 0.95 down to
        // 0. The tick that finds 0 ends the lock, so a lock spans 21 ticks.
        if (_temp-- <= 0)
        {
            _temp = _count = 20;
            _isStart = false;
            _isEnd = true;
            _ani.SetBool("IsOpen", false);

            ControllerSingleton<PlayerHeadCollider>.Instance.mIsCheck = true;

            _music.SetToLastMusic(2);
            _audios[2].Play();
        }
        else
        {
            _txt.text = _temp.ToString();
            _img.fillAmount = (float)_temp / _count;

            _audios[0].Play();
        }
    }

    /// <summary>
    /// 关于是否开始
    /// </summary>
    /// <returns></returns>
    public bool mGetStart()
    {
        return _isStart;
    }

    /// <summary>
    /// 关于是否结束
    /// </summary>
    /// <returns></returns>
    public bool mGetEnd()
    {
        return _isEnd;
    }

    /// <summary>
    /// 开始HP锁定
    /// </summary>
    public void mHPLockStart(Vector2 pos)
    {
        //引发金币加成...
        if (_isStart)
        {
            // While a lock is active, each further trigger adds 1 to score and 1000 gold, updates
            // the best, and pops up 1000 times the double multiplier at pos.
            ManageTemplate<ScoreManage>.Instance.mSetScoreUI(1);
            ManageTemplate<ScoreManage>.Instance.mSetGoldUI(1000);
            ManageTemplate<ScoreManage>.Instance.mSetBest();
            ManageTemplate<PopupScoreManage>.Instance.mPopupScore(pos, 1000 * ManageTemplate<ScoreManage>.Instance.mIsDouble);

            _audioCoin.Play();

            return;
        }

        _isStart = true;
        _isEnd = false;
        // 上次锁定停在 0, 重新显示满的计时
        _txt.text = _temp.ToString();
        _img.fillAmount = 1;
        _ani.SetBool("IsOpen", true);

        ControllerSingleton<PlayerHeadCollider>.Instance.mIsCheck = false;

        _music.SetMusic(2, true);
        _audios[1].Play();
    }
}
