/*
 * Handles a prop with two outcomes. If one of two named trigger clones touches it, it zooms out
 * and awards 1000 gold and one score point. If the player head touches it, it attaches a copy of
 * _propTrigger to the first snake segment. In both cases it leaves the spawn list and loses its
 * collider.
 */
using UnityEngine;

using CALNELIA.Common;

public class Prop05 : PropBase<Prop05> {
	public Transform _propTrigger;

	protected Transform _hero;
	protected Transform _trigger;

	#region Audio
		protected CALNELIA.Audio.AudioDatas _audioData;
	#endregion

	protected virtual void Start() {
		_hero = ManageTemplate <PlayerManage>.Instance.mSnakeList [0];

		_audioData = ManageTemplate <CALNELIA.Audio.AudioDatas>.Instance;
		new CALNELIA.Audio.mAudio(gameObject, false, _audioData.PropDrop, false).Play();
	}

	protected virtual void OnTriggerEnter2D(Collider2D other) {
		// Matches exact instance names, so renaming those prefabs stops this branch from firing.
		if (other.gameObject.name == "z_prop09_trigger(Clone)" || other.gameObject.name == "z_prop29_trigger(Clone)") {
			CameraShake();

			DeleteInList(gameObject);
			DestroyCollider <CircleCollider2D>(gameObject.GetComponent <CircleCollider2D>());

			// 道具攻击
			gameObject.GetComponent <Animator>().SetTrigger("zoomout");

			PopupScore(transform.position, 1000);
			SetScore(1, 1000);
		} else if (other.tag == "PlayerHeadTrigger") {
			CameraShake();

			_trigger = Instantiate(_propTrigger);
			// Parented to the first snake segment without keeping world values, then zeroed, so
			// the trigger sits on that segment and moves with it.
			_trigger.SetParent(_hero, false);
			_trigger.localPosition = Vector3.zero;

			DeleteInList(gameObject);
			DestroyCollider <CircleCollider2D>(gameObject.GetComponent <CircleCollider2D>());

			// 道具攻击
			gameObject.GetComponent <Animator>().SetTrigger("zoomout");
		}
	}

	public void PlayOther() {
		Destroy(gameObject);
	}
}
