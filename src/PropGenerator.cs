/*
 * Picks and launches the next prop. mAwake must run first; then mUpdate, called from outside,
 * waits until no launched prop is tracked and 0.5 s have passed since the last launch. It takes
 * the head of a five-entry queue of prop indices and launches that prop from the icon panel's
 * first slot to a random cell in that index's area, then refreshes the icons with the queue's new
 * tail. GetCurrentID refills the queue in a cycle of gold, base items that step through the
 * unlocked ids, and occasional random picks.
 */
using System.Collections.Generic;
using UnityEngine;
using CALNELIA.Common;

public class PropGenerator : ManageTemplate<PropGenerator> {
	public enum ItemType {
		Gold,
		BaseItem,
		RandomItem
	}

	public const int mMaxGoldCount = 2;
	public const int mMaxItemCount = 3;

	bool _pause;

	int _goldCounter;
	int _itemCounter;

	bool _isRandom;

	bool _cd;

	ITime _time;

	GameObject _res;
	GameObject _propEffect;

	PropUpdateArea _area;

	Sprite[] _propSpriteArray;
	GameObject[] _props;

	List<GameObject> _currentPropList;
	List<int> _idList;

	int _currentItemID = 1;
	int[] randomID;

	PropIconManage _propIcon;
	PlayerManage _player;

	public bool mPause {
		get {return _pause;}
		set {_pause = value;}
	}

	PropGenerator.ItemType itemType {
		get {
			if (_goldCounter < mMaxGoldCount)
				return ItemType.Gold;
			if (_itemCounter == mMaxItemCount)
				return ItemType.RandomItem;

			return ItemType.BaseItem;
		}
	}

	public Sprite[] mPropSpriteArray {
		get {return _propSpriteArray;}
	}
	public List<GameObject> mCurrentPropList {
		get {return _currentPropList;}
	}

	public void mAwake() {
		_propIcon = ControllerSingleton <PropIconManage>.Instance;
		_player = ManageTemplate <PlayerManage>.Instance;

		_pause = false;

		_cd = false;

		_time = new ITime();

		// Starting at the maximum sends the first refill to the item branch instead of gold.
		_goldCounter = mMaxGoldCount;
		_itemCounter = 1;
		_currentItemID = 1;

		_area = new PropUpdateArea();

		_currentPropList = new List<GameObject>();
		_idList = new List<int>();

		// The starting queue 0,0,1,0,0 matches the sprites the icon panel puts in its five slots
		// (index 1 in slot 2).
		_idList.Add(0);	_idList.Add(0);	_idList.Add(1);
		_idList.Add(0);	_idList.Add(0);

		_res = Resources.Load<GameObject>("Prefabs/Props/PropParaCurve");
		// 33 sprites are copied; mUpdate shows the last one when a random pick is queued.
		_propSpriteArray = new Sprite[33];
		_props = new GameObject[BaseDatas.mMaximumProp];
		for (int i = 0; i < _propSpriteArray.Length; i++)
			_propSpriteArray[i] = PropGlobal.sprites[i];

		for (int i = 0; i < _props.Length; i++)
			_props[i] = PropGlobal.props[i];

		randomID = new int[]{
			5, 6, 7, 8, 9, 10, 12, 14, 15, 16, 17, 18, 20, 22, 24, 26, 28
		};
	}

	public void mUpdate() {
		if (_pause)
			return;

		// Only one launch is tracked at a time; RemovePropList must empty the list before the next
		// launch.
		if (_currentPropList.Count != 0)
			return;

		if (_cd) {
			if (_time.mDeltaTime(0.5f)) _cd = false;
			else return;
		}

		// 获取ID
		int i = GetCurrentID();

		_propEffect = Object.Instantiate(_res, _propIcon.mFirstPos, Quaternion.identity);
		// The index i selects the prop, its sprite and its target area together, so _props, the
		// sprite array and PropUpdateArea must stay aligned.
		_propEffect.GetComponent <PropEmitter>().mStart(_props [i], _propSpriteArray [i], _propIcon.mFirstPos, ManageTemplate <IGrid>.Instance.mGetRandomPos(_area [i]), 
			Dir.Up, 5.5f, 1.5f);

		_cd = true;

		// A queued random pick shows the last sprite instead of its real id.
		if (_isRandom)
			_propIcon.mUpdateIconPanel(_propSpriteArray [_propSpriteArray.Length - 1]);
		else
			_propIcon.mUpdateIconPanel(_propSpriteArray[_idList [_idList.Count - 1]]);
		
		// Tracked until RemovePropList is given this same object.
		_currentPropList.Add(_propEffect);

		ManageTemplate <FreeGiftManage>.Instance.GetGoldCount();
	}

	public void RemovePropList(GameObject ob) {
		_currentPropList.Remove(ob);
	}

	/// <summary>
	/// Returns the queue head and appends one id. From mAwake, the first call appends item 2, the
	/// next two append 0 and 0, then item 3, then 0 and 0. With _itemCounter now 3, a random id is
	/// appended and the counter resets to 0, after which three items come before the next random
	/// pick.
	/// </summary>
	int GetCurrentID () {
		int index = _idList [0];
		_idList.RemoveAt(0);

		if (_goldCounter < mMaxGoldCount) {
			_goldCounter++;
			_isRandom = false;
			_idList.Add(0);
		} else {
			_goldCounter = 0;

			if (_itemCounter < mMaxItemCount) {
				_itemCounter++;
				_isRandom = false;
				_currentItemID++;

				// When the id reaches the unlocked count it wraps to 1 and the player gains 2
				// speed. For example, with an unlock count of 4, ids run 2, 3, and then 4 resets
				// to 1.
				if (ManageTemplate <IPrefsManage>.Instance.mPropUnlockData <= _currentItemID) {
					_currentItemID = 1;
					_player.Speed += 2f;
				}

				_idList.Add(_currentItemID);
			} else {
				_isRandom = true;
				_itemCounter = 0;

				// The int overload of Random.Range excludes its upper bound, so Length takes in
				// the last entry (28) too.
				_idList.Add(randomID [Random.Range(0, randomID.Length)]);
			}
		}

		return index;
	}
}
