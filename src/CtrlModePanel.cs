/*
 * Runs the control-mode picker. Each mode button stores its mode through CtrlModeSelManager, moves
 * the selection frame to that mode's height and plays a click. Moving the frame also starts a
 * scale animation that Update runs, widening the frame from 0 to 1 along _curve. Btn_OK and
 * OpenPanel fire this panel's close and open triggers.
 */
using UnityEngine;

public class CtrlModePanel : ControllerSingleton<CtrlModePanel> {

	public AnimationCurve _curve;
	public Animator _aniOptionPanel;
	public Transform _selFrame;
	public float _speed = 3f;
	private float _t;
	/// <summary>
	/// World Y positions of the selection frame, indexed by mode ID 0 to 2, the same index used by
	/// Start and the buttons.
	/// </summary>
	private float[] _pos = new float[3] {14.3f, 3f, -7.5f};
	private bool _isAni;

	private CtrlModeSelManager _ctrlMode;
	private PanelOpenAudioManager _menuAudio;

	// Use this for initialization
	void Start () {
		_ctrlMode = ControllerSingleton<CtrlModeSelManager>.Instance;
		_menuAudio = ManageTemplate<PanelOpenAudioManager>.Instance;
		_selFrame.position = new Vector2 (_selFrame.position.x, _pos[CtrlModeSelManager.mCtrlMode]);
	}
	
	// Update is called once per frame
	void Update () {
		if (!_isAni)
			return;
		// With _speed 3 the animation lasts about a third of a second; once _t reaches 1 the scale
		// snaps to exactly 1 and the animation stops.
		_t += Time.deltaTime * _speed;
		if (_t >= 1f) {
			_selFrame.localScale = new Vector3(1f, 1f, 1f);
			_t = 0f;
			_isAni = false;
		}
		else {
			_selFrame.localScale = new Vector3(Mathf.Lerp(0, 1f, _curve.Evaluate(_t)), 1f, 1f);
		}
	}

	public void Btn_DefaultMode() {
		_ctrlMode.SetCtrlMode (0);
		SelFrameAnimation (_pos [0]);
		_menuAudio.ButtonDown ();
	}

	public void Btn_PassionMode() {
		_ctrlMode.SetCtrlMode (1);
		SelFrameAnimation (_pos [1]);
		_menuAudio.ButtonDown ();
	}

	public void Btn_ButtonMode() {
		_ctrlMode.SetCtrlMode (2);
		SelFrameAnimation (_pos [2]);
		_menuAudio.ButtonDown ();
	}

	public void Btn_OK() {
		gameObject.GetComponent<Animator>().SetTrigger("close");
		_menuAudio.ButtonDown ();
		_menuAudio.OpenPanel (0.1f);
	}

	public void OpenPanel() {
		_aniOptionPanel.SetBool("IsOpen", false);
		gameObject.GetComponent<Animator>().SetTrigger("open");
		_menuAudio.ButtonDown ();
		_menuAudio.OpenPanel (0.1f);
	}

	private void SelFrameAnimation(float pos) {
		_selFrame.position = new Vector2 (_selFrame.position.x, pos);
		_t = 0f;
		_isAni = true;
	}
}
