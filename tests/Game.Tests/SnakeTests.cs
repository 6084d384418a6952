/*
 * Plays one round at the level of the snake: its starting shape, forward motion, a queued turn and
 * growth on a coin. The body is read from PlayerManage.mSnakeList, where element 0 is the head,
 * and turns are queued by adding straight to InputManage.mDirList.
 */
using System.Collections.Generic;
using CALNELIA.Common;
using UnityEngine;
using Xunit;

public class SnakeTests
{
    [Fact]
    public void TheSnakeMovesTurnsOnAQueuedDirectionAndGrowsOnACoin()
    {
        Play.Start();
        Play.StartRound();
        List<Transform> snake = ManageTemplate<PlayerManage>.Instance.mSnakeList;
        Assert.Equal(4, snake.Count);
        Vector2 start = snake[0].position;
        // The body starts in a row behind the head, one space apart.
        for (int i = 1; i < 4; i++) Assert.Equal(new Vector2(start.x - i, 0), (Vector2)snake[i].position);

        Play.Frames(10);
        Vector2 moved = snake[0].position;
        Assert.True(moved.x > start.x && moved.y == start.y);

        // Adding to the queue directly turns the snake without any pointer input.
        ControllerSingleton<InputManage>.Instance.mDirList.Add(Dir.Up);
        Play.Frames(40);
        Assert.True(snake[0].position.y > moved.y + 1);
        Assert.Equal(Dir.Up, ManageTemplate<mGetQuaternion>.Instance.mAngleToDir(snake[0].rotation));

        // A coin in the head's way: its pickup calls PropBase.AddSnakeBody(1).
        Object.Instantiate(Resources.Load<GameObject>("Prefabs/Props/Props/prop00"), snake[0].position + Vector3.up, Quaternion.identity);
        Play.Frames(20);
        // One coin adds exactly one segment.
        Assert.Equal(5, snake.Count);
    }
}
