/*
 * Delivers the gift chosen by FreeGiftManage. Event_FreeGift reads mGiftType, unlocks a random
 * hero or adds 5000 gold, and runs ExitFreeGift on the matching panel. ExitFreeGift opens the
 * panel for one second, closes it and refreshes the scoreboard's prop score. Start builds three
 * gift sounds, which Event_PlayAudio plays by index.
 */
using System.Collections;
using UnityEngine;

public class GiftPanelManage : ControllerSingleton<GiftPanelManage>
{
    public Animator _aniFreeGoldPanel;
    public Animator _aniFreeHeroPanel;
    private Animator _aniMine;

    private FreeGiftManage _fg;

    private CALNELIA.Audio.AudioDatas _audioData;
    private CALNELIA.Audio.mAudio[] _audios;

    private void Start()
    {
        _aniMine = gameObject.GetComponent<Animator>();

        _fg = ManageTemplate<FreeGiftManage>.Instance;
        _audioData = ManageTemplate<CALNELIA.Audio.AudioDatas>.Instance;
        _audios = new CALNELIA.Audio.mAudio[] {
            new CALNELIA.Audio.mAudio(gameObject,false, _audioData.GiftPackage[0]),
            new CALNELIA.Audio.mAudio(gameObject,false, _audioData.GiftPackage[1]),
            new CALNELIA.Audio.mAudio(gameObject,false, _audioData.GiftPackage[2]),
        };
    }

    /// <summary>
    /// Valid ids are 0 to 2.
    /// </summary>
    public void Event_PlayAudio(int id = 0)
    {
        _audios[id].Play();
    }

    public void Event_FreeGift()
    {
        // A Null gift type, as set by mAwake, grants nothing and opens no panel.
        if (_fg.mGiftType == FreeGiftManage.GiftType.Hero)
        {
            ControllerSingleton<FreeHeroPanelManage>.Instance.mUnlockRandHero();
            StartCoroutine(ExitFreeGift(_aniFreeHeroPanel));
        }
        else if (_fg.mGiftType == FreeGiftManage.GiftType.Golds)
        {
            ControllerSingleton<FreeGoldPanelManage>.Instance.mGoldNum(5000);
            StartCoroutine(ExitFreeGift(_aniFreeGoldPanel));
        }
        else
            return;
    }

    public void Btn_ExitGiftPanel()
    {
        _aniMine.SetBool("IsOpen", false);
    }

    private IEnumerator ExitFreeGift(Animator ani)
    {
        ani.SetBool("IsOpen", true);
        yield return new WaitForSeconds(1);
        ani.SetBool("IsOpen", false);

        ControllerSingleton<ScoreboardPanelManage>.Instance.OnUpdatePropScore();

        yield break;
    }
}
