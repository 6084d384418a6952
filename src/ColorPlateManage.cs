/*
 * The constructor builds a 300-entry color wheel from six 50-step ramps: red through magenta,
 * blue, cyan, green and yellow, and back toward red. Each color is scaled by _m to 80% brightness
 * and 0.9 alpha. The indexer reads entries 0 to mCount - 1.
 */
using UnityEngine;

/// <summary>
/// 颜色盘管理;
/// </summary>
public class ColorPlateManage : ManageTemplate<ColorPlateManage>
{
	private Color[] _colorPalette;

	private int num;//迭代器;

	private int _colorNum = 65;

	private int _count = 300;//图像数;

	private Color _m = new Color(0.8f,0.8f,0.8f,0.9f);//整体亮度系数

	public ColorPlateManage (){
		_colorPalette = new Color[_count];

		if (num >= _count) {
			num = 0;//防止越界
		}

		for(int i = 0; i <50; i++){
			// Index 0 is (1,0,0) scaled by _m, which is (0.8,0,0,0.9); i = 25 gives blue 0.5
			// before scaling.
			_colorPalette[num++] = new Color(1 ,0 ,i*0.02f)*_m;
		}
		
		for(int i = 0; i <50; i++){
			_colorPalette[num++] = new Color((50-i) *0.02f ,0 ,1)*_m;
		}
		
		for(int i = 0; i <50; i++){
			_colorPalette[num++] = new Color(0 ,i*0.02f ,1)*_m;
		}
		
		for(int i = 0; i <50; i++){
			_colorPalette[num++] = new Color(0 ,1 ,(50-i) *0.02f)*_m;
		}
		
		for(int i = 0; i <50; i++){
			_colorPalette[num++] = new Color(i*0.02f ,1 ,0)*_m;
		}
		
		for(int i = 0; i <50; i++){
			_colorPalette[num++] = new Color(1 ,(50-i) *0.02f ,0)*_m;
		}
	}

	public Color this[int index]{
		get {
			return _colorPalette[index];
		}
	}

	public int mCount{
		get{
			return _count;
		}
	}

	/// <summary>
	/// 改变旋转的颜色时调用;
	/// </summary>
	public void mChangeListColor ()
	{
		if (_colorNum >= _colorPalette.Length) {
			_colorNum = 0;
		} else {
			_colorNum += 1;
		}
	}
}
