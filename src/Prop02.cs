/*
 * Runs a prop the player head must keep touching. The trigger callbacks only set a flag, and a
 * coroutine polls that flag every frame. Each hit, spaced by _cd seconds, shows the next number
 * sprite, plays a hit animation and launches a gold piece at a random grid cell. Separately,
 * Update rolls the eye after random waits under one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using CALNELIA.Common;

public class Prop02 : PropBase <Prop02> {
	public Sprite[] _spriteNum;
	public SpriteRenderer _srNum;

	public Transform _eye;

	public Transform _goldEmitter;
	public GameObject _bigGold;
	public Sprite _bigGoldSprite;

	Animator _ani;

	int _counter;

	bool _isTrigger;

	/// <summary>
	/// Pause in seconds after each hit, so a head that stays inside scores one hit per _cd rather
	/// than one per frame.
	/// </summary>
	public float _cd = 0.333f;

	EyeTransform[] _et;
	Effect_rollEye _eyeEffect;

	ITime _time;
	float _randomTime;

	GameObject _res;
	GameObject _propEffect;

	#region Audio
		CALNELIA.Audio.AudioDatas _audioData;
		CALNELIA.Audio.mAudio _audio_collide;
		CALNELIA.Audio.mAudio _audio_die;
	#endregion

	void Awake() {
		_ani = GetComponent <Animator>();

		_counter = 0;

		_isTrigger = false;

		// Four eye offsets handed to Effect_rollEye; the last one is the zero offset.
		_et = new EyeTransform[] {
			new EyeTransform(new Vector2(-0.05f, 0f), Vector3.one, Quaternion.identity),
			new EyeTransform(new Vector2(0.065f, 0.03f), Vector3.one, Quaternion.identity),
			new EyeTransform(new Vector2(0f, 0.05f), Vector3.one, Quaternion.identity),
			new EyeTransform(Vector2.zero, Vector3.one, Quaternion.identity)
		};

		_eyeEffect = new Effect_rollEye(_et, _eye);

		_time = new ITime();
		// First wait before the eye rolls, between 0 and 1 seconds; it is drawn again each time
		// the roll fires.
		_randomTime = Random.Range(0f, 1f);

		_res = Resources.Load<GameObject>("Prefabs/Props/PropParaCurve");

		_audioData = ManageTemplate <CALNELIA.Audio.AudioDatas>.Instance;
		_audio_collide = new CALNELIA.Audio.mAudio(gameObject, false, _audioData.PaggyBank_collide, false);
		_audio_die = new CALNELIA.Audio.mAudio(gameObject, false, _audioData.PropDie, false);
		new CALNELIA.Audio.mAudio(gameObject, false, _audioData.PropDrop, false).Play();
	}

	void Start() {
		StartCoroutine(Do());
	}

	void Update() {
		if (_time.mDeltaTime(_randomTime)) {
			_randomTime = Random.Range(0f, 1f);
			_eyeEffect.mSetState(true);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		// 碰撞到蛇头
		if (other.tag == "PlayerHeadTrigger") {
			_isTrigger = true;
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		// 碰撞到蛇头
		if (other.tag == "PlayerHeadTrigger") {
			_isTrigger = false;
		}
	}

	IEnumerator Do() {
		while (true) {
			if (_isTrigger) {
				// Hits with _counter 0 to 3 show _spriteNum[0] to [3], so the array needs at least
				// four entries. The fifth hit (counter 4) clears the number, plays die, launches a
				// last gold piece, drops the collider and list entry, and ends the coroutine.
				if (_counter >= 4) {
					CameraShake();
					_srNum.sprite = null;
					_ani.SetTrigger("die");
					LaunchGold();
					DestroyCollider <PolygonCollider2D>(gameObject.GetComponent <PolygonCollider2D>());
					DeleteInList(gameObject);
					_audio_collide.Play();
					_audio_die.Play();
					yield break;
				} else {
					CameraShake();
					_ani.SetTrigger("hit");
					_srNum.sprite = _spriteNum[_counter];
					LaunchGold();
					_counter++;
					_audio_collide.Play();
				}

				yield return new WaitForSeconds(_cd);
			}

			// While the head is outside, wait one frame before polling again.
			yield return null;
		}
	}

	void LaunchGold () {
		_propEffect = Instantiate(_res, _goldEmitter.position, Quaternion.identity);
		// _propEffect is replaced by the newest emitter on each call. The gold flies from the
		// emitter, heading up, to a random grid cell.
		_propEffect.GetComponent <PropEmitter>().mStart(_bigGold, _bigGoldSprite, _goldEmitter.position, ManageTemplate <IGrid>.Instance.mGetRandomPos(), 
			Dir.Up, 5.5f, 1.5f);
	}
}
