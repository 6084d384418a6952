/*
 * Shows the upcoming props as five icons in a row. Start places them 4.25 apart from the first
 * slot, fills them from the generator's sprites, and after 0.8 s sets To1 on each. Each
 * mUpdateIconPanel call moves every icon's animation one step. An icon whose sprite child has
 * reached the first slot's x exits instead, takes the new sprite, restarts at To1 and is moved to
 * the reset position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PropIconManage : ControllerSingleton<PropIconManage> {
	public class AniID {
		public const string To1 = "To1";
		public const string To2 = "To2";
		public const string To3 = "To3";
		public const string To4 = "To4";
		public const string To5 = "To5";
		public const string Exit = "Exit";
	}

	public const int _maxNum = 5;
	const float _interval = 4.25f;
	float _dt = 0.8f;
	const float _aniIntervalTime = 0.25f;

	GameObject _res;
	Vector3 _firstPos;
	Vector3 _initPos;

	int[] _aniClipIDArray;
	
	Transform[] _propIconArray;
	SpriteRenderer[] _srArray;

	#region Audio
		CALNELIA.Audio.AudioDatas _audioData;
		CALNELIA.Audio.mAudio _audio;
	#endregion

	public Vector3 mFirstPos {
		get {return _firstPos;}
	}

	/// <summary>
	/// Reads PropGenerator's sprite array, so PropGenerator.mAwake must run before this Start.
	/// </summary>
	void Start() {
		_firstPos = new Vector2(
			-7.5f,
			-15.85f
		);
		// 17 = 4 × 4.25, so the reset point is exactly the fifth slot's position (x 9.5).
		_initPos = _firstPos + new Vector3(
			17f,
			0f,
			0f
		);

		_aniClipIDArray = new int[_maxNum];

		_res = Resources.Load("Prefabs/Props/PropIcon") as GameObject;
		_propIconArray = new Transform[_maxNum];
		_srArray = new SpriteRenderer[_maxNum];

		int counter = 0;

		for (int i = 0; i < _maxNum; i++) {
			_propIconArray[i] = Instantiate(_res).transform;
			_propIconArray[i].parent = transform;
			_propIconArray[i].position = VectorAddFloat(_firstPos, i * _interval);

			_srArray[i] = _propIconArray[i].GetChild(0).GetComponent <SpriteRenderer>();

			if (counter >= ManageTemplate <PropGenerator>.Instance.mPropSpriteArray.Length)
				counter = 0;

			// Slot 2 shows sprite 1 and the others sprite 0, matching the generator's starting
			// queue.
			if (i == 2)
				_srArray[i].sprite = ManageTemplate <PropGenerator>.Instance.mPropSpriteArray[1];
			else
				_srArray[i].sprite = ManageTemplate <PropGenerator>.Instance.mPropSpriteArray[0];
		}

		_audioData = ManageTemplate <CALNELIA.Audio.AudioDatas>.Instance;
		_audio = new CALNELIA.Audio.mAudio(gameObject, false, _audioData.UpdateProp, false);
		StartCoroutine(Timer());
	}

	public void StartAnimation() {
		for (int i = 0; i < _maxNum; i ++) {
			StartCoroutine(DelayPlayAnimation(i, AniID.To1));
			_aniClipIDArray[i] = 1;
		}
	}

	public void mUpdateIconPanel(Sprite sprite = null) {
		for (int i = 0; i < _maxNum; i++) {
			// The test uses the child's world x, so an icon counts as at the front once its child
			// is at or left of the first slot.
			if (_propIconArray[i].GetChild(0).position.x <= _firstPos.x) {
				_aniClipIDArray[i] = 1;
				StartCoroutine(DelayPlayAnimation(i, AniID.Exit));
				// Exit and To1 are both set in this frame; the wait in DelayPlayAnimation comes
				// after SetTrigger and so does not space them.
				StartCoroutine(DelayPlayAnimation(i, AniID.To1));
				_srArray[i].sprite = sprite;

				if (_propIconArray[i].position != _initPos)
					_propIconArray[i].position = _initPos;
			}
			else {
				// Other icons step to the next To trigger; a step past 5 maps to Exit in
				// IntToAniID.
				_aniClipIDArray[i]++;
				StartCoroutine(DelayPlayAnimation(i, IntToAniID(_aniClipIDArray[i])));
			}
		}
		_audio.Play();
	}

	IEnumerator DelayPlayAnimation(int listID, string triggerID) {
		_propIconArray[listID].GetChild(0).GetComponent <Animator>().SetTrigger(triggerID);
		yield return new WaitForSeconds(_aniIntervalTime);
	}

	Vector3 VectorAddFloat(Vector3 v, float f) {
		return new Vector3(
			v.x + f,
			v.y
		);
	}

	/// <summary>
	/// 1 to 5 give To1 to To5; any other value, such as 0 or 6, gives Exit.
	/// </summary>
	public string IntToAniID(int num) {
		switch(num) {
		case 1: return AniID.To1;
		case 2: return AniID.To2;
		case 3: return AniID.To3;
		case 4: return AniID.To4;
		case 5: return AniID.To5;
		default: return AniID.Exit;
		}
	}

	IEnumerator Timer() {
		yield return new WaitForSeconds(_dt);
		StartAnimation();
	}
}
