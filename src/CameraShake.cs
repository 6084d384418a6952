/*
 * Oscillates one camera around the position saved by mSetCamShake, which must run first. While
 * mShakeState is true, each mShake call offsets the camera by sin(time * Rate * π) * Amplitude,
 * along x for Dir.H and along y for any other Dir, then subtracts Damping. Once Amplitude reaches
 * zero, it restores the position, the original amplitude and the flag.
 */
using UnityEngine;

/// <summary>
/// 镜头抖动
/// </summary>
public class CameraShake
{
		private Transform _cam;
		private CameraShakeCodeManage.ShakeParm _parm;
	
		private float _ratio;
		private float _originalAmplitude;
		private bool _isShake = false;
	
		private Vector3 _camPos = Vector3.zero;
	
		public bool mShakeState {
				get {
						return _isShake;
				}
				set {
						_isShake = value;
				}
		}
	
		public void mSetCamShake (Transform cam, CameraShakeCodeManage.ShakeParm parm)
		{
				_parm = parm;
				_cam = cam;
				_camPos = cam.position;
				_originalAmplitude = parm.Amplitude;
		}
	
		public void mShake (CALNELIA.Common.Dir dir)
		{
				if (!_isShake) {
						return;
				}
		
				_ratio = Mathf.Sin (Time.time * _parm.Rate * Mathf.PI);
		
				if (dir == CALNELIA.Common.Dir.H) {
						_cam.transform.position = new Vector3 (_camPos.x + _ratio * _parm.Amplitude, _camPos.y, _camPos.z);
				} else {
						_cam.transform.position = new Vector3 (_camPos.x, _camPos.y + _ratio * _parm.Amplitude, _camPos.z);
				}
		
				//抖动结束
				if (_parm.Amplitude <= 0) {
						_cam.position = _camPos;
						_parm.Amplitude = _originalAmplitude;
						_isShake = false;
				} else {
						_parm.Amplitude -= _parm.Damping;
				}
		}
}
