/*
 * Checks whether an Animator's layer 0 animation has finished. The named overloads report true
 * once that state's normalizedTime passes 1 or maxTime, where normalizedTime counts completed
 * loops. The overload without a name reports true once per state reached after a transition.
 */
using UnityEngine;

public class IAnimStateInfo
{
	private AnimatorStateInfo _info;
	private bool _wasInTransition = true;

	public bool mIsAnimPlayEnd (Animator ani, string name)
	{
		_info = ani.GetCurrentAnimatorStateInfo (0);
		if (_info.normalizedTime > 1.0f && _info.IsName (name)) {
			return true;
		}
		
		return false;
	}

	public bool mIsAnimPlayEnd (Animator ani, string name, float maxTime)
	{
		_info = ani.GetCurrentAnimatorStateInfo (0);
		if (_info.normalizedTime > maxTime && _info.IsName (name)) {
			return true;
		}
		
		return false;
	}

	public bool mIsAnimPlayEnd (Animator ani)
	{
		//检测是否处在过渡状态
		if (ani.IsInTransition (0)) 
		{
			//进入过度状态
			_wasInTransition = true;
		} else {
			_info = ani.GetCurrentAnimatorStateInfo (0);
			// Only states longer than one second can count as finished here.
			if (_info.length > 1 && _info.normalizedTime > 1.0f && _wasInTransition) {
				_wasInTransition = false;
				return true;
			}
		}				
		return false;
	}
}
