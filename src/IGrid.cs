/*
 * Picks random integer grid positions. Random.Range with int arguments excludes the max, so the
 * default rect -8..8 yields x and y from -8 to 7.
 */
using UnityEngine;

public class IGrid : ManageTemplate<IGrid>
{
	private CALNELIA.Common.IRect _maxRect;

	public IGrid ()
	{
		//相机大小决定网格大小
		_maxRect = new CALNELIA.Common.IRect (-8, 8, -8, 8);
	}
	
	public Vector2 mGetRandomPos (CALNELIA.Common.IRect rect)
	{
		int x = Random.Range (rect.left, rect.right);
		int y = Random.Range (rect.bottom, rect.top);
		return new Vector2 (x, y);
	}
	
	public Vector2 mGetRandomPos ()
	{
		int x = Random.Range (_maxRect.left, _maxRect.right);
		int y = Random.Range (_maxRect.bottom, _maxRect.top);
		return new Vector2 (x, y);
	}
	
	public Vector2 mGetPos (CALNELIA.Common.IPoint point)
	{
		return new Vector2 (point.x, point.y);
	}
}
