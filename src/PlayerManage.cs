/*
 * Moves the snake on an integer grid from -8 to 8. mUpdate advances the head by speed times frame
 * time. At each grid point, OnGrid reads input from the selected control mode, turns the head, and
 * wraps it to the opposite edge with damage. Every frame the head position is pushed to the front
 * of a path list. Follow places each body segment at a whole number of spacings along that path
 * and trims the unused tail. mAwake must run before mSetSnake, and mSetSnake before mUpdate.
 */
using System.Collections.Generic;
using UnityEngine;
using CALNELIA.Common;

/// <summary>
/// 蛇的移动: 蛇头以 Speed 沿当前方向在网格上前进, 到网格点时按输入转向, 越过棋盘边界时从对面进入;
/// 身体沿蛇头走过的路径跟随
/// </summary>
public class PlayerManage : ManageTemplate<PlayerManage>
{
	private const float _space = 1f;       //身体间距
	private const int _border = 8;         //棋盘 -8..8
	private const float _startSpeed = 4f;

	private bool _pause;
	private float _speed;
	private Dir _dir;
	private float _toGrid;                 //到下一个网格点的距离
	private Quaternion _targetRot;
	private bool _isRotating;
	private Transform _bodyRes;
	private List<Transform> _snakeList;
	private List<Vector2> _path;           //蛇头走过的位置, [0] 为最新

	public bool mPause {
		get { return _pause; }
		set { _pause = value; }
	}

	public float Speed {
		get { return _speed; }
		set { _speed = value; }
	}

	/// <summary>
	/// [0] 为蛇头: 子物体 0 为图片, 子物体 1 为触发器
	/// </summary>
	public List<Transform> mSnakeList {
		get { return _snakeList; }
	}

	public void mAwake ()
	{
		_pause = false;
		_speed = _startSpeed;
		_snakeList = new List<Transform> ();
		_path = new List<Vector2> ();
	}

	/// <summary>
	/// 放好新的蛇: 蛇头在棋盘中央向右, 身体排在左边
	/// </summary>
	public void mSetSnake (Transform head, Transform body, int bodyCount)
	{
		_snakeList.Clear ();
		_path.Clear ();
		_bodyRes = body;
		_dir = Dir.Right;
		_toGrid = _space;
		_isRotating = false;
		head.position = Vector2.zero;
		// The head starts facing Right, and the target rotation matches, so no rotation is
		// pending.
		head.rotation = _targetRot = ManageTemplate<mGetQuaternion>.Instance.mDirToAngle (_dir);
		// bodyCount + 1 points are written. With 3 they are (0,0), (-1,0), (-2,0) and (-3,0), so
		// Follow puts the bodies at x = -1, -2 and -3.
		for (int i = 0; i <= bodyCount; i++)
			_path.Add (new Vector2 (-i * _space, 0));
		_snakeList.Add (head);
		// mAddBody needs the head to be in the list already, because it copies the tail position
		// from the last entry.
		mAddBody (bodyCount);
		Follow ();
	}

	public void mUpdate ()
	{
		if (_pause || _snakeList.Count == 0 || _snakeList [0] == null)
			return;

		Transform head = _snakeList [0];
		Vector2 pos = head.position;
		float step = _speed * Time.deltaTime;
		// The loop handles frames long enough to pass several grid points. For example, with speed
		// 4 and a 0.3 s frame, the step is 1.2. If _toGrid is 0.5, the head moves 0.5 to the grid
		// point, 0.7 is left and _toGrid resets to 1. After the loop the head moves 0.7 more and
		// _toGrid becomes 0.3.
		while (step >= _toGrid) {
			pos += DirToVector (_dir) * _toGrid;
			step -= _toGrid;
			_toGrid = _space;
			// Rounding removes float drift, so turns and edge checks happen at exact integer
			// points.
			pos = OnGrid (new Vector2 (Mathf.RoundToInt (pos.x), Mathf.RoundToInt (pos.y)));
		}
		pos += DirToVector (_dir) * step;
		_toGrid -= step;

		head.position = pos;
		// The path grows by one point per frame. Follow trims the points that no body needs.
		_path.Insert (0, pos);

		if (_isRotating)
			_isRotating = !ManageTemplate<IQuaternions>.Instance.mRotationLerp (head, head.rotation, _targetRot);

		Follow ();
	}

	/// <summary>
	/// 在网格点上: 读输入转向; 下一步越界时从对面进入并受伤
	/// </summary>
	private Vector2 OnGrid (Vector2 pos)
	{
		Dir input;
		// Control mode 2 reads from Input2Manager. Every other mode reads from InputManage.
		if (CtrlModeSelManager.mCtrlMode == 2)
			input = ControllerSingleton<Input2Manager>.Instance.GetInputDir ();
		else
			input = ControllerSingleton<InputManage>.Instance.GetInputDir ();

		if (IsTurn (input)) {
			_dir = input;
			_targetRot = ManageTemplate<mGetQuaternion>.Instance.mDirToAngle (_dir);
			_isRotating = true;
		}

		Vector2 next = pos + DirToVector (_dir);
		// If the next grid point is off the board, the head is mirrored to the opposite edge, for
		// example from (8,3) moving right to (-8,3). The pre-jump point is pushed into the path
		// first. The 16-unit gap is longer than one spacing, so Follow skips it and the body does
		// not stretch across the board.
		if (Mathf.Abs (next.x) > _border || Mathf.Abs (next.y) > _border) {
			_path.Insert (0, pos);
			if (Mathf.Abs (next.x) > _border)
				pos.x = -pos.x;
			else
				pos.y = -pos.y;
			ControllerSingleton<PlayerHeadCollider>.Instance.mHit ();
		}
		return pos;
	}

	/// <summary>
	/// 只能向左右转, 不能掉头
	/// </summary>
	private bool IsTurn (Dir dir)
	{
		if (dir != Dir.Up && dir != Dir.Down && dir != Dir.Left && dir != Dir.Right)
			return false;
		// A turn must change axis. Heading Right, Up and Down are accepted, while Left and Right
		// are ignored, so the snake cannot reverse onto itself.
		return IsVertical (dir) != IsVertical (_dir);
	}

	private bool IsVertical (Dir dir)
	{
		return dir == Dir.Up || dir == Dir.Down;
	}

	private Vector2 DirToVector (Dir dir)
	{
		switch (dir) {
		case Dir.Up: return Vector2.up;
		case Dir.Down: return -Vector2.up;
		case Dir.Left: return -Vector2.right;
		// The default case covers Right and any other value, such as Null.
		default: return Vector2.right;
		}
	}

	/// <summary>
	/// 第 i 节身体放在路径上距蛇头 i 个间距处; 越界的跳跃不计长度; 多余的路径删掉
	/// </summary>
	private void Follow ()
	{
		int index = 1;
		float walked = 0;
		// The walk goes from the head backwards, adding up segment lengths. Segment index reaches
		// the next body when the total reaches index * _space.
		for (int i = 0; i + 1 < _path.Count && index < _snakeList.Count; i++) {
			float d = Vector2.Distance (_path [i], _path [i + 1]);
			// Segments longer than one spacing are edge wraps. They are skipped, so they add no
			// length.
			if (d > _space)
				continue;
			while (index < _snakeList.Count && walked + d >= index * _space) {
				// For example, with path (0.5,0), (0,0), (-1,0): the first segment adds 0.5. On
				// the second, 0.5 + 1 ≥ 1, so t = 0.5 and body 1 lands at (-0.5,0).
				_snakeList [index].position = Vector2.Lerp (_path [i + 1], _path [i], (walked + d - index * _space) / d);
				index++;
			}
			walked += d;
			// Once every body is placed, the points after i + 1 are removed, so the path only
			// keeps what the tail needs.
			if (index >= _snakeList.Count && i + 2 < _path.Count)
				_path.RemoveRange (i + 2, _path.Count - i - 2);
		}
		// If the path runs out, for example right after mAddBody, the remaining bodies stack on
		// its last point until the head has moved far enough.
		for (; index < _snakeList.Count; index++)
			_snakeList [index].position = _path [_path.Count - 1];
	}

	/// <summary>
	/// 在尾部加 n 节身体
	/// </summary>
	public void mAddBody (int n)
	{
		// The list must hold at least the head, or this index is out of range.
		Transform tail = _snakeList [_snakeList.Count - 1];
		for (int i = 0; i < n; i++) {
			Transform body = Object.Instantiate (_bodyRes);
			// New bodies go under the head's parent. worldPositionStays is false, and the world
			// position is then set to the tail's.
			body.SetParent (_snakeList [0].parent, false);
			body.position = tail.position;
			_snakeList.Add (body);
		}
	}

	/// <summary>
	/// 删掉最后 n 节身体, 蛇头保留
	/// </summary>
	public void mDeleteBody_last (int n)
	{
		// The Count > 1 test keeps the head when n is larger than the number of body segments.
		for (; n > 0 && _snakeList.Count > 1; n--) {
			Object.Destroy (_snakeList [_snakeList.Count - 1].gameObject);
			_snakeList.RemoveAt (_snakeList.Count - 1);
		}
	}
}
