/*
 * Returns the signed angle in degrees from +x to p2 - p1, negative below the x axis: going from
 * (0,0) to (0,-1) gives -90.
 */
using UnityEngine;

namespace CALNELIA.Common
{
	/// <summary>
	/// 向量--转换成朝向
	/// </summary>
	public class mVector3ToQuaternion : ManageTemplate<mVector3ToQuaternion>
	{
		public float mVector3ToAngle (Vector2 p1, Vector2 p2)
		{
			float num = Vector3.Angle (Vector3.right, p2 - p1);
			if ((p2 - p1).y < 0) {
				return -num;
			} else {
				return num;
			}	
		}
	}
}
