/*
 * Moves a transform along a parabola through the start point, a raised midpoint and the end point.
 * The constructor solves y = a·x² + b·x + c for those three points. Each mUpdate then advances x
 * at a per-second rate and sets y from the curve. Once the object has risen above the end height
 * and dropped back under it, it is placed on the end point and true is returned.
 */
using UnityEngine;

/// <summary>
/// 物体运动弹道方程
/// </summary>
public class ParaCurve
{
    public ParaCurve(Transform origin, Vector3 startPoint, Vector3 endPoint, float height = 1.5f, float speed = 2.5f)
    {
        _isEnd = false;
        _isSurpassed = false;

        origin.position = startPoint;
        this.x1 = startPoint.x;
        this.y1 = startPoint.y;
        this.x3 = endPoint.x + 0.01f;
        this.y3 = endPoint.y - 0.01f;

        _distanceX = x3 - x1;
        this.x2 = x1 + _distanceX / 2f;

        // The apex is height above the higher of the two ends, midway in x; start (0,0) and end
        // (4,0) give an apex at (2.005, 1.5).
        if (y3 > y1)
        {
            this.y2 = this.y3 + height;
        }
        else
        {
            this.y2 = this.y1 + height;
        }

        this.b = ((y1 - y3) * (x1 * x1 - x2 * x2) - (y1 - y2) * (x1 * x1 - x3 * x3)) / ((x1 - x3) * (x1 * x1 - x2 * x2) - (x1 - x2) * (x1 * x1 - x3 * x3));
        this.a = (y1 - y2 - b * (x1 - x2)) / (x1 * x1 - x2 * x2);
        this.c = y1 - a * x1 * x1 - b * x1;

        // The rate scales with the horizontal distance, so with speed 2.5 x crosses the span in
        // about 0.4 seconds whatever its length.
        _speed = _distanceX * speed;
        _timer = 0;
    }

    /// <summary>
    /// 沿轨迹运动，返回Bool值（轨迹运动是否完成）
    /// </summary>
    /// <param name="origin"></param>
    /// <returns></returns>
    public bool mUpdate(Transform origin)
    {
        if (_isEnd)
        {
            return _isEnd;
        }
        //求飞镖 X 轴坐标
        x = (origin.position.x) + Time.deltaTime * (_speed);
        if (float.IsNaN(x)) { x = 0; }
        //求飞镖 Y 轴坐标
        y = a * Mathf.Pow(x, 2) + b * x + c;
        if (float.IsNaN(y)) { y = 0; }

        //是否越过过终点
        if (y > y3 && !_isSurpassed)
        {
            _isSurpassed = true;
        }
        //已经过终点
        if (_isSurpassed && y < y3)
        {
            // After the curve has been above the end height and falls below it, the object is set
            // exactly on the end point, and later calls return true at once.
            origin.position = new Vector3(x3, y3);
            this._isEnd = true;
            this._isSurpassed = false;
            return true;
        }

        this._timer++;

        //更新飞镖坐标
        origin.position = new Vector3(this.x, this.y);
        return false;
    }
    //起点 X,Y
    private float x1;
    private float y1;
    //顶点 X,Y
    private float x2;
    private float y2;
    //终点 X,Y
    private float x3;
    private float y3;
    //二次曲线变量
    private float a;
    private float b;
    private float c;
    //飞镖移动距离
    private float _distanceX;
    //飞镖速度
    private float _speed;
    //飞镖坐标
    private float x;
    private float y;
    //是否到达终点
    private bool _isEnd;
    //是否已经超越过终点
    private bool _isSurpassed;
    //飞镖生存时间计时器
    private int _timer;
}
