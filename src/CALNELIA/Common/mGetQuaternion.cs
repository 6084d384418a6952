/*
 * Maps the four movement directions to fixed rotations about the z axis, and maps those rotations
 * back to directions.
 */
using UnityEngine;

namespace CALNELIA.Common
{
	//角度转换
	public class mGetQuaternion : ManageTemplate<mGetQuaternion>
	{
		/// <summary>
		/// These are the four facings about the z axis; left and right are 90 degree turns.
		/// </summary>
		private Quaternion _up = Quaternion.identity;
		/// <summary>
		/// Down is a half turn about z. Right has a negative w, which makes it a 270-degree turn
		/// that faces the same way as -90.
		/// </summary>
		private Quaternion _down = new Quaternion (0, 0, 1, 0);
		private Quaternion _left = new Quaternion (0, 0, 0.7071068f, 0.7071068f);
		private Quaternion _right = new Quaternion (0, 0, 0.7071068f, -0.7071068f);
					
		public Quaternion Up {
			get {
				return _up;
			}
		}
					
		public Quaternion Down {
			get {
				return _down;
			}
		}
					
		public Quaternion Left {
			get {
				return _left;
			}
		}
					
		public Quaternion Right {
			get {
				return _right;
			}
		}

		/// <summary>
		/// Any Dir other than Up, Down or Left, including Null, H and V, returns the right facing.
		/// </summary>
		public Quaternion mDirToAngle (Dir dir)
		{
			if (dir == Dir.Up) {
				return _up;
			} else if (dir == Dir.Down) {
				return _down;
			} else if (dir == Dir.Left) {
				return _left;
			} else {
				return _right;
			}
		}
		
		/// <summary>
		/// Uses Unity's approximate quaternion equality, so the rotation must sit essentially on
		/// one of the four facings. Anything else, such as 45 degrees, returns Null.
		/// </summary>
		public Dir mAngleToDir (Quaternion angle)
		{
			if (angle == _left) {
				return Dir.Left;
			} else if (angle == _right) {
				return Dir.Right;
			} else if (angle == _up) {
				return Dir.Up;
			} else if (angle == _down) {
				return Dir.Down;
			} else {
				return Dir.Null;
			}
		}
	}
}
