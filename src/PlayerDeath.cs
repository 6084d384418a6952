/*
 * Runs the game-over sequence the first fixed step after HP reaches 0. It pauses the snake and the
 * prop spawner, shakes the camera, saves and reports the score, works out the free gift, and
 * switches the main loop to EndGame. mAwake resets the guard for a new round.
 */
using UnityEngine;

/// <summary>
/// 死亡: 血量为 0 时 (每局一次) 停止玩家和道具, 镜头抖动, 保存最高分, 上传分数, 计算免费礼物, 结束游戏
/// </summary>
public class PlayerDeath : ManageTemplate<PlayerDeath>
{
    private bool _isDead;

    public void mAwake()
    {
        _isDead = false;
        ManageTemplate<CameraShakeCodeManage>.Instance.mAwake();
    }

    public void mFixedUpdate()
    {
        // The coded camera shake is updated before the guard, so the shake started at death keeps
        // running in later steps.
        ManageTemplate<CameraShakeCodeManage>.Instance.mUpdate();

        // The guard keeps the sequence to once per round even though HP stays at 0.
        if (_isDead || ManageTemplate<PlayerState>.Instance.mHP > 0) return;
        _isDead = true;

        ManageTemplate<PlayerManage>.Instance.mPause = ManageTemplate<PropGenerator>.Instance.mPause = true;

        ManageTemplate<CameraShakeManage>.Instance.mShakingForDie();
        ManageTemplate<CameraShakeCodeManage>.Instance.mPlay();

        // The best score is saved before the score is reported and before the gift is calculated.
        ManageTemplate<ScoreManage>.Instance.mSetBest();
        ControllerSingleton<LeaderboardsManager>.Instance.ReportScore(ManageTemplate<ScoreManage>.Instance.mGetScore);
        ManageTemplate<FreeGiftManage>.Instance.mCalculationFreeGift();

        ManageTemplate<GameMainLoop>.Instance.mMainSceneState = GameMainLoop.MainSceneState.EndGame;
    }
}
