/*
 * Forwards Next and Exit to the guide panel singleton's Btn_Right and Btn_Exit.
 */
using UnityEngine;

public class GuideNextChange : MonoBehaviour {

	private GuidePanelManage _gpm;

	// Use this for initialization
	private void Start () {
		_gpm = ControllerSingleton<GuidePanelManage>.Instance;
	}

	public void Next() {
		_gpm.Btn_Right ();
	}

	public void Exit() {
		_gpm.Btn_Exit ();
	}
}
