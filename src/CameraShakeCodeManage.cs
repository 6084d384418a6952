/*
 * Sets up a vertical, decaying shake of Camera.main. mAwake builds it with rate 20, amplitude 0.25
 * and damping 0.01. mUpdate must be called every frame to advance it, and it does nothing until
 * mPlay starts a shake.
 */
using UnityEngine;

/// <summary>
/// 代码控制的晃动效果
/// </summary>
public class CameraShakeCodeManage : ManageTemplate<CameraShakeCodeManage>
{
	public struct ShakeParm
	{
		public float Rate;		
		public float Amplitude;
		public float Damping;
		
		public ShakeParm (float Rate, float Amplitude, float Damping)
		{
			this.Rate = Rate;
			this.Amplitude = Amplitude;
			this.Damping = Damping;
		}
	}
		
	private ShakeParm _mainCameraParm;		
	private Transform mainCamera;
	private CameraShake _mainCamShake;
		
	public void mAwake()
	{
		//游戏结束死亡时候会用到
		_mainCameraParm = new ShakeParm (20, 0.25f, 0.01f);
		mainCamera = Camera.main.transform;
		_mainCamShake = new CameraShake ();
		_mainCamShake.mSetCamShake (mainCamera, _mainCameraParm);
	}
	
	public void mUpdate()
	{
		_mainCamShake.mShake (CALNELIA.Common.Dir.V);
	}
	
	public void mPlay()
	{
		_mainCamShake.mShakeState = true;
	}
}
