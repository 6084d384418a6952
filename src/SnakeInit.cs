/*
 * Spawns the snake container plus the head of the current role under it, then hands the head, that
 * role's body prefab and three body segments to PlayerManage.mSetSnake.
 */
using UnityEngine;

/// <summary>
/// 按当前英雄生成蛇并交给 PlayerManage
/// </summary>
public class SnakeInit : ManageTemplate<SnakeInit>
{
    private const int _bodyCount = 3;

    public void mInitSnake()
    {
        SnakeDatas data = ManageTemplate<SnakeDatas>.Instance;
        Transform snake = Object.Instantiate(data.snakeSets);
        Transform head = Object.Instantiate(data.snakeHeads[PlayerGlobal.mRoleID]);
        head.SetParent(snake, false);
        // The body prefab is passed uncreated. mSetSnake creates the three copies with mAddBody.
        ManageTemplate<PlayerManage>.Instance.mSetSnake(head, data.snakeBodys[PlayerGlobal.mRoleID], _bodyCount);
    }
}
