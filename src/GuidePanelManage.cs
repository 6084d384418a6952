/*
 * Runs a paged guide. Swipes or buttons slide the page strip 890 units per page and a marker 40
 * units per step, lerped in Update over 1/_speed seconds. Each move first stops every page
 * animator, and the target page's animator gets IsStart once the slide ends. Btn_Exit closes the
 * panel and restores the starting positions.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GuidePanelManage : ControllerSingleton<GuidePanelManage>,
	IPointerDownHandler,
	IPointerUpHandler {

	public Animator _ani;
	public Animator[] _anis;
	public Transform _guide;
	public Transform _sel;
	public float _speed = 5f;
	/// <summary>
	/// Page offset, from 0 on the first page down to -4 on the fifth; the strip's X is this value
	/// times 890.
	/// </summary>
	private float _currentID;
	private float _selID;
	private float _panelStartX;
	private float _selStartX;
	private float _panelEndX;
	private float _selEndX;
	private float _t;
	private bool _isMove;
	private int _ID;
	private float _dropStartPos;
	
	// Use this for initialization
	private void Start () {
		_currentID = 0f;
		// Starting at -2 puts the marker at -2 * 40 = -80, the same X that Btn_Exit restores.
		_selID = -2f;
		_t = 0f;
		_ID = 0;
		_isMove = false;
	}
	
	// Update is called once per frame
	private void Update () {
		if (_isMove) {
			Movement ();
		}
	}

	private void Movement() {
		_t += Time.deltaTime * _speed;
		if (_t >= 1f) {
			_t = 0f;
			_guide.localPosition = new Vector2 (_panelEndX, 0);
			_sel.localPosition = new Vector2 (_selEndX, -450f);
			_isMove = false;
			// _ID counts pages from 0 to 4 in step with _currentID, so it picks the animator of
			// the page just reached.
			_anis[_ID].SetBool("IsStart", true);
		}
		else {
			_guide.localPosition = new Vector2 (Mathf.Lerp (_panelStartX, _panelEndX, _t), 0);
			_sel.localPosition = new Vector2 (Mathf.Lerp (_selStartX, _selEndX, _t), -450f);
		}
	}

	public void OnPointerDown(PointerEventData eventData) {
		_dropStartPos = eventData.position.x;
	}

	public void OnPointerUp(PointerEventData eventData) {
		// A release left of the press point pages forward; any other release, even at the same X,
		// pages back.
		if (_dropStartPos > eventData.position.x) {
			Btn_Right ();
		}
		else {
			Btn_Left ();
		}
	}

	// Public Button EventHandler //
	public void Btn_Left() {
		if (_currentID < 0f) {
			for(int i=0;i<_anis.Length;i++) {
				_anis[i].SetBool("IsStart", false);
			}
			_ID--;
			_panelStartX = _guide.localPosition.x;
			_selStartX = _sel.localPosition.x;
			// Example: from offset -1 the strip slides to 0 * 890 = 0, and _selID drops from -1 to
			// -2, putting the marker at -80.
			_panelEndX = (_currentID += 1f) * 890f;
			_selEndX = (_selID -= 1f) * 40f;
			_t = 0f;
			_isMove = true;
		}
	}
	
	// Public Button EventHandler //
	public void Btn_Right() {
		if (_currentID > -4f) {
			for(int i=0;i<_anis.Length;i++) {
				_anis[i].SetBool("IsStart", false);
			}
			_ID++;
			_panelStartX = _guide.localPosition.x;
			_selStartX = _sel.localPosition.x;
			_panelEndX = (_currentID -= 1f) * 890f;
			_selEndX = (_selID += 1f) * 40f;
			_t = 0f;
			_isMove = true;
		}
	}

	// Public Button EventHandler //
	public void Btn_Start() {
		_ani.SetBool ("IsOpen", true);
	}

	// Public Button EventHandler //
	public void Btn_Exit() {
		for(int i=0;i<_anis.Length;i++) {
			_anis[i].SetBool("IsStart", false);
		}
		_ani.SetBool ("IsOpen", false);
		_currentID = 0f;
		_selID = -2f;
		_t = 0f;
		_ID = 0;
		_isMove = false;
		_guide.localPosition = new Vector2 (0f, 0f);
		_sel.localPosition = new Vector2 (-80f, -450f);
	}

	public void Event_Start() {
		for(int i=0;i<_anis.Length;i++) {
			_anis[i].SetBool("IsStart", false);
		}
		_anis[0].SetBool("IsStart", true);
	}
}
