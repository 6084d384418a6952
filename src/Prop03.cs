/*
 * Runs a prop that heals the player while the head stays inside. A coroutine polls the enter/exit
 * flag; every _cd seconds it heals by _hpr, plays a hit and swaps the sprite, and the third hit
 * kills the prop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using CALNELIA.Common;

public class Prop03 : PropBase<Prop03> {
	public Sprite[] _sprites;
	public SpriteRenderer _sr;

	Animator _ani;

	int _counter;

	bool _isTrigger;

	public float _hpr = 0.1f;
	public float _cd = 0.333f;

	AudioEatManager _audioMng;

	void Awake() {
		_ani = GetComponent<Animator>();

		_counter = 0;

		_isTrigger = false;

		_audioMng = ControllerSingleton<AudioEatManager>.Instance;
		_audioMng.Play(AudioEatManager.ID.Drop);
	}

	void Start() {
		StartCoroutine(Do());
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
				// Healing runs on every hit, including the final one.
				Healing(_hpr);

				// Counters 0 and 1 show _sprites[0] and [1], so at least two sprites are needed.
				// The third hit (counter 2) plays die, removes the collider and list entry, and
				// stops the coroutine.
				if (_counter >= 2) {
					// 道具攻击
					CameraShake();
					_ani.SetTrigger("die");
					DeleteInList(gameObject);
					DestroyCollider <PolygonCollider2D>(gameObject.GetComponent <PolygonCollider2D>());

					_audioMng.Play(AudioEatManager.ID.Eat);
					_audioMng.Play(AudioEatManager.ID.Die);

					yield break;
				} else {
					// 道具攻击
					CameraShake();
					_sr.sprite = _sprites[_counter];
					_ani.SetTrigger("hit");
					_audioMng.Play(AudioEatManager.ID.Eat);
					_counter++;
				}

				yield return new WaitForSeconds(_cd);
			}

			yield return null;
		}
	}
}
