/*
 * The back button pauses the game, but only while it is running and the player's HP is not zero.
 */
using UnityEngine;
public class BB_GameScene : BackButtonBase
{
    protected override void BackButton()
    {
        if (GameMainLoop.mCurrentState == GameMainLoop.MainSceneState.RunGame && PlayerState.Instance.mHP != 0)
            GameMainLoop.Instance.mMainSceneState = GameMainLoop.MainSceneState.Pause;
    }
}
