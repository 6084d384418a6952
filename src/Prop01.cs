/*
 * Plays a drop sound on start. When the player head enters, it shakes the camera, starts the
 * countdown panel's HP lock at the head's position, plays its hit animation, leaves the spawn
 * list, drops its collider and destroys itself after two seconds.
 */
using UnityEngine;

using CALNELIA.Common;

public class Prop01 : PropBase <Prop01> {
	#region Audio
		CALNELIA.Audio.AudioDatas _audioData;
	#endregion

	void Start() {
		_audioData = ManageTemplate <CALNELIA.Audio.AudioDatas>.Instance;
		new CALNELIA.Audio.mAudio(gameObject, false, _audioData.PropDrop, false).Play();
	}

	void OnTriggerEnter2D(Collider2D other) {
		// 碰撞到蛇头
		if (other.tag == "PlayerHeadTrigger") {
			CameraShake();

			ControllerSingleton <CountdownPanel>.Instance.mHPLockStart(other.transform.position);

			// 道具攻击
			gameObject.GetComponent <Animator>().SetTrigger("state");
			DeleteInList(gameObject);
			DestroyCollider <PolygonCollider2D>(gameObject.GetComponent <PolygonCollider2D>());

			Event_Destroy(2f);	// 销毁
		}
	}
}
