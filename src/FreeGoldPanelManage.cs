/*
 * Handles free gold gifts. mGoldNum shows "+num", adds it to the stored gold, refreshes the
 * scoreboard and plays the gift sound. mGoldOfLevel picks an amount from the coin table by the
 * prop unlock level read in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeGoldPanelManage : ControllerSingleton<FreeGoldPanelManage>
{
    public Text text;

    private CALNELIA.Audio.AudioDatas _audioData;
    private CALNELIA.Audio.mAudio _audio;

    private int _prop;
    private int[] _coins;

    private void Start()
    {
        _audioData = ManageTemplate<CALNELIA.Audio.AudioDatas>.Instance;
        _audio = new CALNELIA.Audio.mAudio(gameObject, false, _audioData.GiftGold);

        _prop = ManageTemplate<IPrefsManage>.Instance.mPropUnlockData;
        _coins = ManageTemplate<BaseDatas>.Instance.mFreeCoinArray;
    }

    //用来显示文字的...
    public void mGoldNum(int num)
    {
        text.text = "+" + num.ToString();
        ManageTemplate<IPrefsManage>.Instance.mGold += num;
        ControllerSingleton<ScoreboardPanelManage>.Instance._txtGold.text = ManageTemplate<IPrefsManage>.Instance.mGold.ToString();

        // Once stored gold plus prop unlock gold passes 999999, gold is stored as -1, unlock gold
        // as 0, and all props are flagged unlocked.
        if (ManageTemplate<IPrefsManage>.Instance.mGold + ManageTemplate<IPrefsManage>.Instance.mPropUnlockGold > 999999)
        {
            ManageTemplate<IPrefsManage>.Instance.mGold = -1;
            ManageTemplate<IPrefsManage>.Instance.mPropUnlockGold = 0;
            ManageTemplate<IPrefsManage>.Instance.mIsAllPropsUnlocked = true;
        }

        _audio.Play();
    }

    public int mGoldOfLevel()
    {
        // Levels 9 to 12 map to index 1, 13 to 16 to index 2, and so on in steps of four up to 25
        // to 28 for index 5. Above 28 gives index 6, and 8 or below gives index 0. For level 15
        // the result is _coins[2].
        if (_prop < 13 && _prop > 8)
            return _coins[1];
        else if (_prop < 17 && _prop > 12)
            return _coins[2];
        else if (_prop < 21 && _prop > 16)
            return _coins[3];
        else if (_prop < 25 && _prop > 20)
            return _coins[4];
        else if (_prop < 29 && _prop > 24)
            return _coins[5];
        else if (_prop > 28)
            return _coins[6];

        return _coins[0];
    }
}
