/*
 * Drives shake animations on the Animator of the scene object named "Camera" by setting triggers.
 * mShakingForDie fires "die", while mShaking reads the current input direction and fires the
 * matching trigger. mAwake must run first so the Animator is found.
 */
using UnityEngine;

/// <summary>
/// 动画控制的晃动效果
/// </summary>
public class CameraShakeManage :ManageTemplate <CameraShakeManage>
{
	//晃动动画状态名称
	private class ShakeAniName
	{
		public const string  up = "up";				
		public const string down = "down"; 		
        public const string left = "left"; 			
		public const string right = "right"; 			
		public const string die = "die";
	}
	
	private Animator _camera;
	private CALNELIA.Common.Dir _heroDir;
	
	public void mAwake()
	{
		_camera = GameObject.Find ("Camera").GetComponent<Animator> ();
		_heroDir = CALNELIA.Common.Dir.Null;
	}
	
	public void mShakingForDie()
	{
		_camera.SetTrigger (ShakeAniName.die);
	}
	
	public void	mShaking()
	{
		//获取移动方向
		if (CtrlModeSelManager.mCtrlMode == 2) {
			_heroDir = ControllerSingleton<Input2Manager>.Instance.GetInputDir ();
		} else {
			_heroDir = ControllerSingleton<InputManage>.Instance.GetInputDir ();
		}
	
		switch (_heroDir) {
		case CALNELIA.Common.Dir.Up:
			_camera.SetTrigger (ShakeAniName.up);
			break;
		case CALNELIA.Common.Dir.Down:
			_camera.SetTrigger (ShakeAniName.down);
			break;
		case CALNELIA.Common.Dir.Left:
			_camera.SetTrigger (ShakeAniName.left);
			break;
		case CALNELIA.Common.Dir.Right:
			_camera.SetTrigger (ShakeAniName.right);
			break;
		// Null, H and V all fall back to the up trigger, so every call fires some shake.
		default:
			_camera.SetTrigger (ShakeAniName.up);
			break;
		}
	}
}
