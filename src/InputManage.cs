/*
 * Turns drags into a queue of up to two turns for the swipe modes; mode 2 disables it. A drag step
 * longer than _threshold along its main axis yields a direction. Directions equal or opposite to
 * the previous one are dropped. GetInputDir pops the queue, or repeats the last direction when it
 * is empty. In mode 0 a press freezes time and shows the pointer ring, queued turns are drawn, and
 * release resumes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Common = CALNELIA.Common;

public class InputManage : ControllerSingleton<InputManage>,
	IPointerDownHandler,
	IPointerUpHandler,
	IDragHandler
{

	/// <summary>
	/// Minimum move, in world units, along the main axis before a direction is recorded.
	/// </summary>
	public float _threshold = 5f;

	public List<Common.Dir> mDirList {
		get { return _dirList; }
		set { _dirList = value; }
	}
	class Icon { //指针
		public const int point = 0;
		public const int dirU = 1; //向上
		public const int dirD = 2; //向下
		public const int dirL = 3; //向左
		public const int dirR = 4; //向右
		public const int arcLU = 5; //向左弯曲由上方进入
		public const int arcRU = 6; //向右弯曲由上方进入
		public const int arcLD = 7; //向左弯曲由下方进入
		public const int arcRD = 8; //向右弯曲由下方进入
	}

	private InputPointerManage _pointer;
	private List<Common.Dir> _dirList;
	private Vector2 _lastPos;
	private Vector2 _currentPos;
	private float _h;
	private float _v;
	/// <summary>
	/// Starts as Right, so a first swipe right or left is ignored until a real turn is made.
	/// </summary>
	private Common.Dir _lastDir;



	private void Awake() {
		ManageTemplate<InputPointerManage>.Instance.mAwake ();
		_pointer = ManageTemplate<InputPointerManage>.Instance;
		_dirList = new List<Common.Dir> ();
		_lastPos = Vector2.zero;
		_currentPos = Vector2.zero;
		_h = 0f;
		_v = 0f;
		_lastDir = Common.Dir.Right;
	}

	private void Start() {
		ManageTemplate<InputPointerManage>.Instance.mStart ();
		if (CtrlModeSelManager.mCtrlMode == 2) {
			GetComponent<InputManage> ().enabled = false;
		}
	}



	public void OnPointerDown(PointerEventData eventData) {
		_dirList.Clear();
		// A new press drops any queued turns that were not yet read.
		_lastPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		if (CtrlModeSelManager.mCtrlMode == 0) {
			_pointer.ShowPointerRing ();
			Time.timeScale = 0f;
			ControllerSingleton<GameMain>.Instance.mPause = true;
		}
	}

	public void OnPointerUp(PointerEventData eventData) {
		if (CtrlModeSelManager.mCtrlMode == 0) {
			_pointer.HidePointer ();
			Time.timeScale = 1f;
			ControllerSingleton<GameMain>.Instance.mPause = false;
		}
	}

	public void OnDrag(PointerEventData eventData) {
		// With two directions queued, further drag is ignored until the next press clears the
		// list.
		if (_dirList.Count > 1)
			return;


		_currentPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		_h = Mathf.Abs (_currentPos.x - _lastPos.x);
		_v = Mathf.Abs (_currentPos.y - _lastPos.y);

		// Example with threshold 5: a move of (6, 2) gives Right; (3, 4) is below 5, so nothing is
		// recorded and _lastPos stays put, letting the move build up.
		if (_h > _v) {
			if (_h > _threshold) {
				if (_currentPos.x > _lastPos.x) {
					SetList (Common.Dir.Right);
				} else {
					SetList (Common.Dir.Left);
				}
				_lastPos = _currentPos;
				_currentPos = Vector3.zero;
			}
		} else if (_v > _threshold) {
			if (_currentPos.y > _lastPos.y) {
				SetList (Common.Dir.Up);
			} else {
				SetList (Common.Dir.Down);
			}
			_lastPos = _currentPos;
			_currentPos = Vector3.zero;
		}
	}

	private void SetList(Common.Dir dir) {
		if (_dirList.Count == 0) {
			// The first queued direction is checked against the last one consumed, later ones
			// against the tail of the list.
			if (_lastDir == dir || IsOppositeDir (_lastDir, dir))
				return;
			_dirList.Add (dir);
			if (CtrlModeSelManager.mCtrlMode == 0) {
				ShowPointer ();
			}
		} else {
			if (_dirList[_dirList.Count - 1] == dir || IsOppositeDir(dir, _dirList[_dirList.Count - 1])) {
				return;
			}
			_dirList.Add (dir);
			if (CtrlModeSelManager.mCtrlMode == 0) {
				ShowPointer ();
			}
		}
	}

	private void ShowPointer() {
		if (_dirList.Count == 0) {
			return;
		}
		if (_dirList.Count == 1) {
			_pointer.ShowPointer (_dirList [0], Common.Dir.Null);
		} else {
			_pointer.ShowPointer (_dirList [0], _dirList [1]);
		}
	}

	private bool IsOppositeDir(Common.Dir a, Common.Dir b) {
		if (a == Common.Dir.Up && b==Common.Dir.Down) {
			return true;
		}
		if (a == Common.Dir.Down && b==Common.Dir.Up) {
			return true;
		}
		if (a == Common.Dir.Left && b==Common.Dir.Right) {
			return true;
		}
		if (a == Common.Dir.Right && b==Common.Dir.Left) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Consumes the oldest queued direction and remembers it, so an empty queue keeps returning the
	/// current heading.
	/// </summary>
	public Common.Dir GetInputDir() {
		if (_dirList.Count ==0) {
			return _lastDir;
		}
		_lastDir = _dirList[0];
		_dirList.RemoveAt (0);
		return _lastDir;
	}
}
