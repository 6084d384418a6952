/*
 * Flashes the HPMaskPanel group: ShowHPMask sets alpha to 1, and each mUpdate call fades it
 * linearly to 0 over one second at the default speed. mAwake finds the panel, so it must run
 * before both.
 */
using UnityEngine;

public class HPMaskPanelManage : ManageTemplate<HPMaskPanelManage>
{
    private CanvasGroup _canvas;
    private float _t, _speed;

    public void mAwake()
    {
        _canvas = GameObject.Find("HPMaskPanel").GetComponent<CanvasGroup>();

        _t = 0;
        _speed = 1;
    }

    //计时...
    public void mUpdate()
    {
        if (_canvas.alpha > 0)
        {
            HideHPMask();
        }
    }
    
    public void ShowHPMask()
    {
        _canvas.alpha = 1;
        _t = 0;
    }

    private void HideHPMask()
    {
        _t += Time.deltaTime * _speed;
        _canvas.alpha = Mathf.Lerp(1, 0, _t);
    }
}
