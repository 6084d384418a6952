/*
 * Moves a prop that hops in one of four directions. Timer waits a random span between _minInterval
 * and _maxInterval, then turns the object to a random Dir, plays jump and sets _isJump. Jump then
 * slides it _maxDis that way over about _aniTime seconds and snaps to the end point. Touching the
 * player head or body only shakes the camera.
 */
using UnityEngine;

using CALNELIA.Common;

public class Prop04 : PropBase <Prop04> {
	public float _maxDis = 2f;
	public float _minInterval = 1f;
	public float _maxInterval = 2f;
	public float _aniTime = 0.4f;

	public Animator _ani;

	Vector3 _pos;
	float _dis;

	Vector3 _currentVector3;

	ITime _time = new ITime();

	float _randomTime;

	Dir[] _dirs = new Dir[] {
		Dir.Up, Dir.Down, Dir.Left, Dir.Right
	};
	int _randomRotation;

	bool _isJump;

	#region Audio
		CALNELIA.Audio.AudioDatas _audioData;
		CALNELIA.Audio.mAudio _audio;
	#endregion

	void Start() {
		_pos = transform.localPosition;
		_dis = 0f;

		_currentVector3 = Vector3.zero;
		
		_randomTime = Random.Range(_minInterval, _maxInterval);

		// The int overload excludes 4, so the index is 0 to 3 and fits _dirs.
		_randomRotation = Random.Range(
			0,
			4
		);

		transform.localRotation = ManageTemplate <CALNELIA.Common.mGetQuaternion>.Instance.mDirToAngle(_dirs [_randomRotation]);

		_audioData = ManageTemplate <CALNELIA.Audio.AudioDatas>.Instance;
		_audio = new CALNELIA.Audio.mAudio(gameObject, false, _audioData.Croak, false);
		_audio.Play();
	}

	void Update() {
		Timer();

		if (_isJump) {
			Jump();
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "PlayerHeadTrigger" || other.tag == "PlayerBody")
			CameraShake();
	}

	void Jump() {
		// Once the distance passes _maxDis, the position snaps to exactly _maxDis from the start,
		// so frame overshoot does not build up. The end point becomes the start of the next hop.
		if (_dis > _maxDis) {
			switch (_randomRotation) {
			// Index 0 falls to default and moves up, matching _dirs[0]; 1 moves down, 2 left and 3
			// right.
			default:
				_currentVector3 = new Vector3(_pos.x, _pos.y + _maxDis, 0f);
				break;
			case 1:
				_currentVector3 = new Vector3(_pos.x, _pos.y - _maxDis, 0f);
				break;
			case 2:
				_currentVector3 = new Vector3(_pos.x - _maxDis, _pos.y, 0f);
				break;
			case 3:
				_currentVector3 = new Vector3(_pos.x + _maxDis, _pos.y, 0f);
				break;
			}

			_dis = 0f;
			_pos = _currentVector3;
			_isJump = false;
		} else {
			// The step is _maxDis * deltaTime / _aniTime. With the defaults 2 and 0.4 at 60 fps
			// (deltaTime about 0.0167), each step is about 0.083, so a hop takes about 24 frames.
			_dis += _maxDis / (_aniTime / Time.deltaTime);

			switch (_randomRotation) {
			default:
				_currentVector3 = new Vector3(_pos.x, _pos.y + _dis, 0f);
				break;
			case 1:
				_currentVector3 = new Vector3(_pos.x, _pos.y - _dis, 0f);
				break;
			case 2:
				_currentVector3 = new Vector3(_pos.x - _dis, _pos.y, 0f);
				break;
			case 3:
				_currentVector3 = new Vector3(_pos.x + _dis, _pos.y, 0f);
				break;
			}
		}

		transform.localPosition = _currentVector3;
	}

	/// <summary>
	/// Update ignores the return value; the timer is checked every frame, whether or not a hop is
	/// running.
	/// </summary>
	bool Timer() {
		if (_time.mDeltaTime(_randomTime)) {
			_isJump = true;

			_ani.SetTrigger("jump");
			_randomTime = Random.Range(_minInterval, _maxInterval);

			_randomRotation = Random.Range(
				0,
				4 
			);

			transform.localRotation = ManageTemplate <CALNELIA.Common.mGetQuaternion>.Instance.mDirToAngle(_dirs [_randomRotation]);

			_audio.Play();

			return true;
		}

		return false;
	}
}
