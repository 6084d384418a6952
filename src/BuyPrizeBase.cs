/*
 * Applies the effect of each purchase to the player state held in IPrefsManage: gold is spent on
 * props in order, heroes are unlocked at random or in index order, and there are flags for
 * permanent doubling and unlock-all bundles. mAwake caches the IPrefsManage and BaseDatas
 * instances. It must run before any Purchase method, because each one reads or writes _prefs. The
 * hero methods re-read the hero flags from prefs on every call, so the array cached in mAwake is
 * only a starting value. Once every prop is unlocked, mGold and mPropUnlockGold are written as -1.
 */
using UnityEngine;
using System.Collections.Generic;
public class BuyPrizeBase : ManageTemplate<BuyPrizeBase>
{

    #region Fields
    IPrefsManage _prefs;
    BaseDatas _data;
    int _currentGold, _currentPropID;
    List<int> _unlockHeroList;
    int _randNum;
    /// <summary>
    /// One flag per hero, true when that hero is bought, in the same order as the array from
    /// mGetHeroAllPurchaseData.
    /// </summary>
    bool[] _heros;
    #endregion

    #region Methods
    public void mAwake()
    {

        _prefs = ManageTemplate<IPrefsManage>.Instance;
        _data = ManageTemplate<BaseDatas>.Instance;
        _currentGold = 0;
        _currentPropID = 0;
        _unlockHeroList = new List<int>();
        _randNum = 0;
        _heros = _prefs.mGetHeroAllPurchaseData();
    }


    public void Purchase_Gold(int count)
    {
        _currentPropID = _prefs.mPropUnlockData;
        // Returns with no change once the unlock index has reached the last prop.
        if (_currentPropID >= BaseDatas.mMaximumProp) return;


        // Pools held gold, the gold left over from earlier unlocks and the new count, then buys
        // props in price-array order from the next locked one. Example: mGold 50, mPropUnlockGold
        // 20 and count 100 give 170. A price of 120 unlocks one prop and leaves 50. If the next
        // price is 80, the 50 goes into mPropUnlockGold and mGold becomes 0.
        _currentGold = _prefs.mGold + _prefs.mPropUnlockGold + count;
        for (int i = _currentPropID; i < BaseDatas.mMaximumProp; i++)
        {
            if (_currentGold >= _data.mPropPriceArray[i])
            {
                _currentGold -= _data.mPropPriceArray[i];
                _prefs.mPropUnlockData++;
                if (_prefs.mPropUnlockData >= BaseDatas.mMaximumProp)
                {
                    // After the last prop is unlocked, both gold fields become -1 and the loop
                    // stops.
                    _prefs.mIsAllPropsUnlocked = true;
                    _prefs.mPropUnlockGold = -1;
                    _prefs.mGold = -1;
                    break;
                }
            }
            else
            {
                // Moves the remainder into mPropUnlockGold and zeroes mGold, so the same gold is
                // not counted twice on the next call.
                if (_currentGold >= 0)
                {
                    _prefs.mGold = 0;
                    _prefs.mPropUnlockGold = _currentGold;
                }
                break;
            }
        }
    }
    public void Purchase_HeroRandom(int count)
    {
        // Rebuilds the list of locked hero indices from fresh prefs on each call.
        _unlockHeroList.Clear();
        _randNum = 0;
        _heros = _prefs.mGetHeroAllPurchaseData();
        for (int i = 0; i < _heros.Length; i++)
        {
            if (!_heros[i])
            {
                _unlockHeroList.Add(i);
            }
        }
        if (_unlockHeroList.Count <= 0) return;
        // If more heroes are requested than remain locked, it unlocks them all and sets the flag
        // instead of picking.
        if (_unlockHeroList.Count < count)
        {
            _prefs.mSetHero_AllUnlock();
            _prefs.mIsAllHerosUnlocked = true;
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                // With int bounds, Random.Range excludes the maximum, so the index is always
                // valid. Removing the pick means no hero is chosen twice. Example: with 5 locked
                // and count 2, the draws come from 0..4 and then 0..3.
                _randNum = UnityEngine.Random.Range(0, _unlockHeroList.Count);
                _heros[_unlockHeroList[_randNum]] = true;
                _unlockHeroList.RemoveAt(_randNum);
                if (_unlockHeroList.Count <= 0) break;
            }
            // Writes the whole updated flag array back in one call.
            _prefs.mSetHeroPurchaseData(_heros);
        }
    }
    public void Purchase_Hero(int count)
    {
        _unlockHeroList.Clear();
        _randNum = 0;
        _heros = _prefs.mGetHeroAllPurchaseData();
        for (int i = 0; i < _heros.Length; i++)
        {
            if (!_heros[i])
            {
                _unlockHeroList.Add(i);
            }
        }
        if (_unlockHeroList.Count <= 0) return;
        if (_unlockHeroList.Count < count)
        {
            _prefs.mSetHero_AllUnlock();
            _prefs.mIsAllHerosUnlocked = true;
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                // Unlocks the first count locked heroes in index order, not at random. count is no
                // larger than the list here, because the smaller case took the other branch.
                _heros[_unlockHeroList[i]] = true;
                if (_unlockHeroList.Count <= 0) break;

            }
            _prefs.mSetHeroPurchaseData(_heros);
        }
    }
    public void Purchase_Double()
    {
        _prefs.mIsPermanent2X = true;
    }
    public void Purchase_HeroUnlockAll()
    {
        _prefs.mSetHero_AllUnlock();
        _prefs.mIsAllHerosUnlocked = true;
    }
    public void Purchase_PropsUnlockAll()
    {
        _prefs.mIsAllPropsUnlocked = true;
        // With the unlock index at mMaximumProp, later Purchase_Gold calls return at once.
        _prefs.mPropUnlockData = BaseDatas.mMaximumProp;
        _prefs.mPropUnlockGold = -1;
        _prefs.mGold = -1;

    }
    public void Purchase_UnlockAll()
    {
        _prefs.mGold = -1;
        _prefs.mPropUnlockData = BaseDatas.mMaximumProp;
         _prefs.mSetHero_AllUnlock();
        _prefs.mIsPermanent2X=_prefs.mIsAllHerosUnlocked=_prefs.mIsAllPropsUnlocked=true;

    }
    #endregion
}
