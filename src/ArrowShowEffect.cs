/*
 * Fades two arrow images as a scroll panel moves. Awake pins the arrows near the screen's left and
 * right edges, and Update sets each arrow's alpha from a curve according to how far the panel has
 * moved from its starting x.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowShowEffect : MonoBehaviour {
	// Unity3D Callbacks
	void Awake ()
	{
		// 动态设置
		_arrowL.transform.position = ScreenToWorld (_arrowL.transform, 0,				_arrowOffset);
		_arrowR.transform.position = ScreenToWorld (_arrowR.transform, Screen.width,	-_arrowOffset);
		_viewWidth	= 17.5f;
		_offset 	= _scrollPanel.position.x;
	}
	void Update ()
	{
		// Example: a panel that has moved 8.75 units left of its start gives 0.5, so both arrows
		// read the curve at 0.5.
		float proportion = -1 * (_scrollPanel.position.x - _offset) / _viewWidth;

		_arrowL.color = new Color (1, 0.6f, 0.3f, _alpha.Evaluate (1 - proportion));
		_arrowR.color = new Color (1, 0.6f, 0.3f, _alpha.Evaluate (proportion));
	}

	// Class Methods
	private Vector2 ScreenToWorld (Transform tran, float position, float offset)
	{
		Vector3 screenPoint		= Camera.main.WorldToScreenPoint (tran.position);
		Vector2 screenPointAdd	= new Vector2 (position + offset, screenPoint.y);
		return Camera.main.ScreenToWorldPoint (screenPointAdd);
	}


	// Class Members
	public		float			_arrowOffset	= 5.0f;
	public		Transform		_scrollPanel;
	public 		AnimationCurve	_alpha;
	public		Image			_arrowL;
	public		Image 			_arrowR;
	private		float			_viewWidth;
	private		float			_offset;
}
