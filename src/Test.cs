/*
 * Button handlers that set the control mode to 0, 1 or 2 through the CtrlModeSelManager singleton
 * taken in Start.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    CtrlModeSelManager _ctrlMode;

    void Start()
    {
        _ctrlMode = ControllerSingleton<CtrlModeSelManager>.Instance;
    }

    public void Btn_DefaultMode()
    {
        _ctrlMode.SetCtrlMode(0);
    }

    public void Btn_RapidMode()
    {
        _ctrlMode.SetCtrlMode(1);
    }

    public void Btn_ButtonMode()
    {
        _ctrlMode.SetCtrlMode(2);
    }
}
