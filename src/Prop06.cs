/*
 * When the player head touches it, the prop drops its collider and list entry and plays its
 * animation. It then launches ten frogs along curves to a row of grid cells and plays two sounds
 * that are registered with the audio manager.
 */
using UnityEngine;

using CALNELIA.Common;

public class Prop06 : PropBase<Prop06> {
	public GameObject _frog;
	public Sprite _frogSprite;
	public Transform _frogEmitter;

	GameObject _res;

	GameObject _propEffect;

	#region Audio
		AudioGameManager _audioMng;
		CALNELIA.Audio.AudioDatas _audioData;
		CALNELIA.Audio.mAudio _audio_bottle;
		CALNELIA.Audio.mAudio _audio_shootArrow;
	#endregion

	/// <summary>
	/// Ten target cells on row -11, x from -9 to 9 in steps of 2; each gets one frog.
	/// </summary>
	IPoint[] _points = new IPoint[] {
		new IPoint(-9, -11),
		new IPoint(-7, -11),
		new IPoint(-5, -11),
		new IPoint(-3, -11),
		new IPoint(-1, -11),
		new IPoint(1, -11),
		new IPoint(3, -11),
		new IPoint(5, -11),
		new IPoint(7, -11),
		new IPoint(9, -11),
	};

	void Awake() {
		_res = Resources.Load<GameObject>("Prefabs/Props/PropParaCurve");

		_audioMng = ControllerSingleton <AudioGameManager>.Instance;

		_audioData = ManageTemplate <CALNELIA.Audio.AudioDatas>.Instance;
		_audio_bottle = new CALNELIA.Audio.mAudio(_audioMng.gameObject, false, _audioData.Bottle, false);
		_audio_shootArrow = new CALNELIA.Audio.mAudio(_audioMng.gameObject, false, _audioData.ShootArrow, false);
		new CALNELIA.Audio.mAudio(gameObject, false, _audioData.PropDrop, false).Play();
	}

	protected virtual void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "PlayerHeadTrigger") {
			MonoBehaviour.print(other.name);
			CameraShake();

			DestroyCollider <PolygonCollider2D>(gameObject.GetComponent <PolygonCollider2D>());
			DeleteInList(gameObject);

			// 道具攻击
			gameObject.GetComponent <Animator>().SetTrigger("state");

			// All ten launches run in the same frame as the contact.
			for (int i = 0; i < _points.Length; i++) {
				LaunchGold(_points[i]);
			}

			_audio_bottle.Play();
			_audio_shootArrow.Play();
			_audioMng.AddAudioList(_audio_bottle);
			_audioMng.AddAudioList(_audio_shootArrow);
		}
	}

	void LaunchGold(IPoint point) {
		// _propEffect is overwritten on each call, so after the loop it holds only the last
		// emitter.
		_propEffect = Instantiate(_res, _frogEmitter.position, Quaternion.identity);
		// The frog flies from the emitter, heading up, to the grid position of the given point.
		_propEffect.GetComponent <PropEmitter>().mStart(_frog, _frogSprite, _frogEmitter.position, 
			ManageTemplate <IGrid>.Instance.mGetPos(point), Dir.Up, 5.5f, 1.5f);
	}
}
