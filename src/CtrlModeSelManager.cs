/*
 * Mirrors the saved control mode in a static field other scripts read; Start loads it from prefs
 * and SetCtrlMode updates both.
 */
using UnityEngine;

public class CtrlModeSelManager : ControllerSingleton<CtrlModeSelManager> {

	public static int mCtrlMode;
	private IPrefsManage _prefs;

	// Use this for initialization
	void Start () {
		_prefs = ManageTemplate<IPrefsManage>.Instance;
		mCtrlMode = _prefs.mCtrlMode;
	}

	public void SetCtrlMode(int modeID) {
		_prefs.mCtrlMode = mCtrlMode = modeID;
	}
}
