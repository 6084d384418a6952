/*
 * Loads the PopupScore prefab once in mAwake, then spawns copies showing "+n" that remove
 * themselves.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 飘分: 在位置上显示 "+n" 一秒
/// </summary>
public class PopupScoreManage : ManageTemplate<PopupScoreManage>
{
    GameObject _res;
    const float _showTime = 1f;

    public void mAwake()
    {
        _res = Resources.Load<GameObject>("Prefabs/PopupScore");
    }

    public void mPopupScore(Vector2 pos, int n)
    {
        GameObject ob = Object.Instantiate(_res, pos, Quaternion.identity);
        ob.GetComponent<Text>().text = "+" + n.ToString();
        // The copy is destroyed one second after it is spawned.
        Object.Destroy(ob, _showTime);
    }
}
