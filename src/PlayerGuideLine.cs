/*
 * Each update, places the guide line a fixed distance ahead of the snake head and turns it to
 * match the head. The line is hidden when there is no head.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 蛇头前方的方向指引线
/// </summary>
public class PlayerGuideLine : ManageTemplate<PlayerGuideLine>
{
    private const float _distance = 2f;
    private Transform _line;

    public void mAwake()
    {
        _line = GameObject.Find("GuideLine").transform;
        _line.gameObject.SetActive(false);
    }

    public void mUpdate()
    {
        List<Transform> snake = ManageTemplate<PlayerManage>.Instance.mSnakeList;
        // A destroyed head compares equal to null, so the line hides after the head is destroyed.
        bool isShow = snake.Count > 0 && snake[0] != null;
        _line.gameObject.SetActive(isShow);
        if (!isShow) return;

        // 蛇头朝上时旋转为 identity, 所以朝向为 rotation * up
        _line.rotation = snake[0].rotation;
        // The offset is 2 units along the head's rotated up axis.
        _line.position = snake[0].position + snake[0].rotation * Vector3.up * _distance;
    }
}
