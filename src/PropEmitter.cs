/*
 * Moves this sprite along a ParaCurve from a start point to a target. On arrival it spawns the
 * real prop there, facing the given direction, puts the prop into this object's slot in the
 * generator's current list, and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

using CALNELIA.Common;

/// <summary>
/// 道具飞入: 图片沿抛物线飞到目标点, 然后在目标点生成道具并销毁自身
/// </summary>
public class PropEmitter : MonoBehaviour {
	GameObject _prop;
	Vector3 _to;
	Dir _dir;
	ParaCurve _curve;

	public void mStart(GameObject prop, Sprite sprite, Vector3 from, Vector3 to, Dir dir, float height, float speed) {
		_prop = prop;
		_to = to;
		_dir = dir;
		GetComponent <SpriteRenderer>().sprite = sprite;
		_curve = new ParaCurve(transform, from, to, height, speed);
	}

	void Update() {
		// The code goes on only once _curve.mUpdate returns true. Setting _curve to null
		// afterwards makes the spawn happen a single time.
		if (_curve == null || !_curve.mUpdate(transform))
			return;
		_curve = null;

		GameObject ob = Instantiate(_prop, _to, ManageTemplate <mGetQuaternion>.Instance.mDirToAngle(_dir));

		// 生成器列表中的位置由道具代替, 道具在场上时不生成下一个
		List<GameObject> list = ManageTemplate <PropGenerator>.Instance.mCurrentPropList;
		int index = list.IndexOf(gameObject);
		// If this emitter is not in the list, IndexOf gives -1 and nothing is replaced.
		if (index >= 0)
			list[index] = ob;

		Destroy(gameObject);
	}
}
