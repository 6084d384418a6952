/*
 * Shows the x2 icon and turns on score doubling in ScoreManage.
 */
using UnityEngine;

public class DoubleGoldsBoxManage : MonoBehaviour {

    public void Event_OpenX2()
    {
        UIGlobal.mX2Icon.SetBool("IsOpen", true);
        ManageTemplate<ScoreManage>.Instance.mSetDouble(true);
    }
}
