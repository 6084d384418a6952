using UnityEngine;

/// <summary>
/// 道具基类: 镜头抖动, 飘分, 加分加金币, 身体增减, 回血, 从生成器列表移除, 拾取后移除碰撞体
/// </summary>
public class PropBase<T> : ControllerSingleton<T> where T : Component
{
	protected void CameraShake() {
		ManageTemplate <CameraShakeManage>.Instance.mShaking();
	}

	/// <summary>
	/// 飘出 "+n", 双倍时乘 2
	/// </summary>
	protected void PopupScore(Vector2 pos, int n) {
		ManageTemplate <PopupScoreManage>.Instance.mPopupScore(pos, n * ManageTemplate <ScoreManage>.Instance.mIsDouble);
	}

	/// <summary>
	/// gold 为 -1 时不加金币
	/// </summary>
	protected void SetScore(int score, int gold) {
		ScoreManage sm = ManageTemplate <ScoreManage>.Instance;
		sm.mSetScoreUI(score);
		if (gold != -1)
			sm.mSetGoldUI(gold);
		sm.mSetBest();
	}

	/// <summary>
	/// 负数为减少身体
	/// </summary>
	protected void AddSnakeBody(int n) {
		if (n >= 0)
			ManageTemplate <PlayerManage>.Instance.mAddBody(n);
		else
			ManageTemplate <PlayerManage>.Instance.mDeleteBody_last(-n);
	}

	protected void Healing(float hp) {
		ManageTemplate <PlayerState>.Instance.mAddHP(hp);
	}

	/// <summary>
	/// 从生成器列表移除后, 生成器才会生成下一个
	/// </summary>
	protected void DeleteInList(GameObject ob) {
		ManageTemplate <PropGenerator>.Instance.RemovePropList(ob);
	}

	protected void DestroyCollider<C>(C collider) where C : Component {
		Destroy(collider);
	}

	public void Event_Destroy(float delay) {
		Destroy(gameObject, delay);
	}
}
