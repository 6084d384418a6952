/*
 * Extension method: obj.ResetParm() sets local position to zero, rotation to identity and scale to
 * one.
 */
using UnityEngine;

//扩展模块
/// <summary>
/// 目前用于重置变换组件信息;
/// 重置该游戏对象的变换组件信息到初始状态;
/// </summary>
public static class HelperClass
{
	public  static void ResetParm(this Transform obj)
	{
		obj.localPosition = Vector3.zero;
		obj.localRotation = Quaternion.identity;
		obj.localScale = Vector3.one;
	}
}
