/*
 * Shows one of the InputPointer child sprites at a time at the touch point. mAwake must run first,
 * because it finds the pointer and caches one SpriteRenderer per child in child order. ShowPointer
 * then picks an arrow for one direction, or an arc index for a pair of directions. Show enables
 * only the renderer at the chosen index.
 */
using UnityEngine;
using CALNELIA.Common;

/// <summary>
/// 默认控制模式的触摸指针: 按下时显示圆环, 然后显示一次转向的箭头或两次转向的弧线;
/// InputPointer 的子物体按 InputManage.Icon 的编号排列
/// </summary>
public class InputPointerManage : ManageTemplate<InputPointerManage>
{
    private const int _arc = 5;
    private Transform _pointer;
    private SpriteRenderer[] _icons;

    public void mAwake()
    {
        _pointer = GameObject.Find("InputPointer").transform;
        _icons = new SpriteRenderer[_pointer.childCount];
        for (int i = 0; i < _icons.Length; i++)
            _icons[i] = _pointer.GetChild(i).GetComponent<SpriteRenderer>();
    }

    public void mStart()
    {
        HidePointer();
    }

    public void ShowPointerRing()
    {
        // Casting to Vector2 drops the z from ScreenToWorldPoint, so the pointer sits at z 0.
        _pointer.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Show(0);
    }

    public void HidePointer()
    {
        // No child has index -1, so every icon is disabled.
        Show(-1);
    }

    /// <summary>
    /// 一次转向: 箭头 (Up..Right 与图标 1..4 同序); 两次转向: 按左右和上下选弧线 (5 左上, 6 右上, 7 左下, 8 右下)
    /// </summary>
    public void ShowPointer(Dir first, Dir second)
    {
        if (second == Dir.Null)
        {
            Show((int)first);
            return;
        }
        // Whichever of the two directions is horizontal becomes h and the other becomes v. This
        // works when the pair holds one horizontal and one vertical direction.
        bool firstIsH = first == Dir.Left || first == Dir.Right;
        Dir h = firstIsH ? first : second;
        Dir v = firstIsH ? second : first;
        // For example, Up then Right gives h Right and v Up, so 5 + 1 + 0 = 6. Left then Down
        // gives 5 + 0 + 2 = 7.
        Show(_arc + (h == Dir.Right ? 1 : 0) + (v == Dir.Down ? 2 : 0));
    }

    private void Show(int id)
    {
        for (int i = 0; i < _icons.Length; i++)
            _icons[i].enabled = i == id;
    }
}
