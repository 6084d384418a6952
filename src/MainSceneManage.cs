/*
 * Initializes saved prefs, then base data, then prize data, in that order, before it loads the
 * login scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CALNELIA.Common;

/// <summary>
/// 启动场景: 初始化存档, 数据和奖励, 然后进入登录场景
/// </summary>
public class MainSceneManage : MonoBehaviour
{
    void Awake()
    {
        ManageTemplate<IPrefsManage>.Instance.mAwake();
        ManageTemplate<BaseDatas>.Instance.mAwake();
        ManageTemplate<BuyPrizeBase>.Instance.mAwake();
        SceneManager.LoadScene(SceneName.LoginScene);
    }
}
