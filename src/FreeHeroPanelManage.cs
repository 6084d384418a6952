/*
 * Unlocks a random hero the player does not yet own. Awake lists every hero index below
 * BaseDatas.mMaximumAvatar that is not marked purchased. mUnlockRandHero draws one, shows its
 * head, marks it purchased and current, and removes it from the list. Event_AvatarFlash triggers
 * the avatar button pulse.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeHeroPanelManage : ControllerSingleton<FreeHeroPanelManage>
{
    public Image img;

    private bool[] _allPur;
    private List<int> _idList;
    private int _id;

    private IPrefsManage _prefs;

    private CALNELIA.Audio.AudioDatas _audioData;
    private CALNELIA.Audio.mAudio _audio;

    private void Awake()
    {
        _prefs = ManageTemplate<IPrefsManage>.Instance;
        _audioData = ManageTemplate<CALNELIA.Audio.AudioDatas>.Instance;
        _audio = new CALNELIA.Audio.mAudio(gameObject, false, _audioData.GiftAvatar);

        _idList = new List<int>();

        _allPur = _prefs.mGetHeroAllPurchaseData();

        for (int i = 0; i < BaseDatas.mMaximumAvatar; i++)
        {
            if (!_allPur[i]) _idList.Add(i);
        }
    }

    public void mUnlockRandHero()
    {
        //图片更换
        if (_idList.Count == 0 || _prefs.mIsAllHerosUnlocked) return;

        // Integer Random.Range excludes the upper bound, so the index falls within the non-empty
        // list; removing the entry afterwards prevents repeats.
        _id = Random.Range(0, _idList.Count);

        img.sprite = PlayerGlobal.spriteHeads[_idList[_id]];

        _prefs.mSetHeroPurchaseData(_idList[_id], true);
        _prefs.mCurrentHero = _idList[_id];

        PlayerGlobal.mRoleID = _idList[_id];

        _idList.RemoveAt(_id);

        // Emptying the list sets the flag that makes later calls return early.
        if (_idList.Count == 0)
            _prefs.mIsAllHerosUnlocked = true;

        _audio.Play();
    }

    public void Event_AvatarFlash()
    {
        if (ControllerSingleton<AvatarButtonFlash>.Instance.gameObject != null)
            ControllerSingleton<AvatarButtonFlash>.Instance.Play();
    }
}
