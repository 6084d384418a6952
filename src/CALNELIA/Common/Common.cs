/*
 * Holds shared scene index constants, a Dir enum used for both facings and camera shake axes, a
 * scene id holder, and integer rectangle and point structs.
 */
using UnityEngine;

namespace CALNELIA.Common {
	public class SceneName{
		public const int MainScene 		= 0;
		public const int LoginScene 	= 1;
		public const int GameScene 		= 2;
		public const int AvatarScene 	= 3;
		public const int PurchaseScene 	= 4;		
		public const int GuideScene 	= 5;
	}

	/// <summary>
	/// 方向; H, V 为镜头抖动的水平和垂直方向
	/// </summary>
	public enum Dir {
		Null,
		Up,
		Down,
		Left,
		Right,
		H,
		V
	}

	public class SceneID
	{
		private int _sceneID;

		public SceneID ()
		{
			_sceneID = 0;
		}

		public int Get()
		{
			return _sceneID;
		}

		public void Set (int SceneName)
		{
			_sceneID = SceneName;
		}
	}

	public struct IRect{
		public int left;
		public int right;
		public int top;
		public int bottom;

		/// <summary>
		/// The parameters come in the order left, right, bottom, top, not in field order. IGrid
		/// passes (-8, 8, -8, 8), which gives left -8, right 8, bottom -8, top 8.
		/// </summary>
		public IRect (int left, int right, int bottom, int top)
		{
			this.left 	 = left;
			this.right 	 = right;
			this.top 	 = top;
			this.bottom  = bottom;
		}
	}

	public struct IPoint{
		public int x;
		public int y;
		
		public IPoint (int x, int y)
		{			
			this.x = x;
			this.y = y;
		}
	}
}
