/*
 * Unity entry point that owns the frame loop for the game's managers. Awake initializes them in a
 * fixed order, and Start pauses the player and the prop generator. Update ticks the managers
 * unless mPause is set, and FixedUpdate ticks player death.
 */
using UnityEngine;

public class GameMain :ControllerSingleton<GameMain>
{		
	public Font mFont;
	private bool _pause;
	public AnimationCurve _playerCurve;

	public bool mPause {
		get {
			return _pause;
		}
		set {
			_pause = value;
		}
	}

	void Awake ()
	{
		ManageTemplate<GameMainLoop>.Instance.mAwake ();
		UIGlobal.mAwake ();
		ManageTemplate<PlayerManage>.Instance.mAwake ();
		ManageTemplate<ScoreManage>.Instance.mAwake ();
		ManageTemplate<CameraShakeManage>.Instance.mAwake ();
		ManageTemplate<PlayerGuideLine>.Instance.mAwake ();
		ManageTemplate<PlayerState>.Instance.mAwake ();
		ManageTemplate<PropGenerator>.Instance.mAwake ();
		ManageTemplate<FreeGiftManage>.Instance.mAwake ();
		ManageTemplate<PopupScoreManage>.Instance.mAwake ();
		ManageTemplate<HPMaskPanelManage>.Instance.mAwake ();
		ManageTemplate<PlayerDeath>.Instance.mAwake ();
	}
	
	void Start ()
	{
		// These are the managers' own pause flags, separate from mPause here, which starts false.
		ManageTemplate<PlayerManage>.Instance.mPause = true;
		ManageTemplate<PropGenerator>.Instance.mPause = true;	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs before the pause check, so GameMainLoop keeps updating while mPause is true.
		// FixedUpdate likewise ignores mPause.
		ManageTemplate<GameMainLoop>.Instance.mUpdate ();
		if (_pause) {
			return;
		}
		ManageTemplate<PlayerManage>.Instance.mUpdate ();
		ManageTemplate<PlayerGuideLine>.Instance.mUpdate ();
		ManageTemplate<PlayerState>.Instance.mUpdate ();
		ManageTemplate<PropGenerator>.Instance.mUpdate ();
		ManageTemplate<HPMaskPanelManage>.Instance.mUpdate ();
	}
				
	void FixedUpdate ()
	{
		ManageTemplate<PlayerDeath>.Instance.mFixedUpdate ();
	}
}
