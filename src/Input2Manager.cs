/*
 * Handles the tap control mode. A tap's world point, taken as a direction from the origin, becomes
 * an angle from straight up. That angle falls into one of four 90-degree sectors. The matching
 * arrow sprite is shown and the previous one hidden. The direction is kept for GetInputDir until
 * the next tap or SetInputDir.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Common = CALNELIA.Common;

public class Input2Manager : ControllerSingleton<Input2Manager>,
	IPointerClickHandler {

	/// <summary>
	/// Index 0 is the upside of this gameObject, 1 is left, 2 is down, 3 is right
	/// </summary>
	public SpriteRenderer[] _img;

	// Private Parameters //
	private Vector2 _point;
	private float _angle;
	private int _currentID;
	private Common.Dir _dir;

	private void Awake() {
		for (int i=0; i<4; i++) {
			_img[i].enabled = false;
		}
		// Starting at 3 (Right) gives the first tap a valid sprite to hide.
		_currentID = 3;
	}

	private void Start() {
		if (CtrlModeSelManager.mCtrlMode != 2) {
			GetComponent<Input2Manager> ().enabled = false;
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		_point = Vector3.Normalize(Camera.main.ScreenToWorldPoint (eventData.position));
		_angle = Quaternion.FromToRotation (Vector2.up, _point).eulerAngles.z;
		// eulerAngles.z grows counterclockwise, so a tap straight left of the origin gives 90 and
		// selects Left.
		if (_angle > 315f || _angle <= 45f) {
			
			_img [_currentID].enabled = false;
			_currentID = 0;
			_img [_currentID].enabled = true;
			_dir = Common.Dir.Up;

		} else if (_angle > 45f && _angle <= 135f) {
			
			_img [_currentID].enabled = false;
			_currentID = 1;
			_img [_currentID].enabled = true;
			_dir = Common.Dir.Left;

		} else if (_angle > 135f && _angle <= 225f) {

			_img [_currentID].enabled = false;
			_currentID = 2;
			_img [_currentID].enabled = true;
			_dir = Common.Dir.Down;

		} else if (_angle > 225f && _angle <= 315f) {
			
			_img [_currentID].enabled = false;
			_currentID = 3;
			_img [_currentID].enabled = true;
			_dir = Common.Dir.Right;

		}
	}

	public Common.Dir GetInputDir() {
		return _dir;
	}

	public void SetInputDir(Common.Dir dir) {
		_dir = dir;
	}
}
