/*
 * Runs a balloon that, while alive, turns off the collider on the second child of the first snake
 * segment. It dies after _maxTime seconds, or at once when a named item clone touches it; either
 * way that collider is turned back on.
 */
using UnityEngine;

using CALNELIA.Common;

public class Prop05_balloon : PropBase <Prop05_balloon> {
	public float _maxTime = 20f;

	ITime _time;
	Transform _trigger;
	Animator _ani;

	bool _isDie;

	#region Audio
		CALNELIA.Audio.AudioDatas _audioData;
		CALNELIA.Audio.mAudio _audio_start;
		CALNELIA.Audio.mAudio _audio_hit;
		CALNELIA.Audio.mAudio _audio_end;
		AudioGameManager _audioMng;
	#endregion

	void Awake() {
		_time = new ITime();
		// GetChild(1) relies on the child order of the first snake segment.
		_trigger = ManageTemplate <PlayerManage>.Instance.mSnakeList [0].GetChild(1);
		_trigger.GetComponent <CircleCollider2D>().enabled = false;

		_ani = gameObject.GetComponent <Animator>();

		_isDie = false;

		_audioMng = ControllerSingleton <AudioGameManager>.Instance;

		_audioData = ManageTemplate <CALNELIA.Audio.AudioDatas>.Instance;
		// These sounds sit on the audio manager's object rather than on this one, which
		// Event_Destroy removes. They are then handed to the manager's list.
		_audio_hit = new CALNELIA.Audio.mAudio(_audioMng.gameObject, false, _audioData.Balloon [1], false);
		_audio_end = new CALNELIA.Audio.mAudio(_audioMng.gameObject, false, _audioData.Balloon [2], false);
		new CALNELIA.Audio.mAudio(_audioMng.gameObject, false, _audioData.Balloon [0], false).Play();
	}

	void Update() {
		if (_time.mDeltaTime(_maxTime)) {
			_trigger.GetComponent <CircleCollider2D>().enabled = true;

			_ani.SetTrigger("die");

			_isDie = true;
		}
	}

	protected virtual void OnTriggerEnter2D(Collider2D other) {
		// Other props only make a living balloon play hit.
		if (other.tag == "Prop" && !_isDie) {
			_ani.SetTrigger("hit");
			_audio_hit.Play();
		}

		// Popped by the spawned mushroom items; the die animation runs three times faster.
		if (other.gameObject.name == "prop09(Clone)" || other.gameObject.name == "prop29(Clone)") {
			_trigger.GetComponent <CircleCollider2D>().enabled = true;
			_ani.SetTrigger("die");
			_ani.speed = 3f;
			_isDie = true;
		}
	}

	public void Event_Destroy() {
		Event_Destroy(0f);
		_audio_end.Play();

		_audioMng.AddAudioList(_audio_end);
		_audioMng.AddAudioList(_audio_hit);
	}
}
