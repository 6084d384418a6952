/*
 * Rotates a Transform toward a target with an accelerating lerp, and judges arrival by the z Euler
 * angle only.
 */
using UnityEngine;

namespace CALNELIA.Common{
	public class IQuaternions : ManageTemplate<IQuaternions>
	{		
		private float _num = 0.05f;

		/// <summary>
		/// The factor grows by half on each call (0.05, 0.075, 0.1125…) and exceeds 1 on the ninth
		/// call. Every caller shares it until an arrival resets it.
		/// </summary>
		public bool mRotationLerp (Transform obj, Quaternion OrigiRot, Quaternion targetRot)
		{		
			obj.rotation = Quaternion.Lerp (obj.rotation, targetRot, _num);
			_num += _num/2;

			if (mRotationDValue (obj.rotation, targetRot, 1)) {
				obj.rotation = targetRot;
				_num = 0.05f;
				return true;
			}
			return false;
		}

		public bool mRotationDValue (Quaternion rot1, Quaternion rot2, float minDValue)
		{			
			float num = Mathf.Abs (rot1.eulerAngles.z) - Mathf.Abs (rot2.eulerAngles.z);
			if (Mathf.Abs (num) < minDValue) {
				return true;
			}			
			return false;
		}
	}
}
