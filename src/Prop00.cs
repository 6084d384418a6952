/*
 * Runs a prop that rewards the player when a trigger tagged as the player head or as a prop enters
 * it: it shakes the camera, pops up gold, adds score and body length, and can take itself out of
 * the spawn list. It then plays its animation and the sound picked by _audioID.
 */
using UnityEngine;

using CALNELIA.Common;

public class Prop00 : PropBase <Prop00> {
	public int _audioID;

	/// <summary>
	/// A value of -1 turns off the matching reward. The gold amount is also passed to SetScore.
	/// </summary>
	public int _increaseGoldNumber = 5;
	public int _increaseScore = 1;
	public int _increaseBody = 1;
	public bool _isClearGenerator = true;

	Vector2 _pos;
	AudioCoinManger _audioMng;

	void Awake() {
		// The position is read once in Awake, so the score popup shows where the prop started.
		_pos = transform.position;
	}

	void Start() {
		_audioMng = ControllerSingleton <AudioCoinManger>.Instance;
		_audioMng.Drop();
	}

	protected virtual void OnTriggerEnter2D(Collider2D other) {
		// 碰撞到蛇头
		if (other.tag == "PlayerHeadTrigger" || other.tag == "PropTrigger") {
			CameraShake();

			if (_increaseGoldNumber != -1)
				PopupScore(_pos, _increaseGoldNumber);
				
			if (_increaseScore != -1)
				SetScore(_increaseScore, _increaseGoldNumber);

			if (_increaseBody != -1)
				AddSnakeBody(_increaseBody);

			if (_isClearGenerator) {
				DeleteInList(gameObject);
				DestroyCollider <CircleCollider2D>(gameObject.GetComponent <CircleCollider2D>());
			}

			// 道具攻击
			gameObject.GetComponent <Animator>().SetTrigger("state");
			_audioMng.Play(_audioID);
		}
	}
}
