/*
 * Plays a sound on its object when the object lies outside the x range -30 to -11 and the sound is
 * idle. Once the sound has played, holding the mouse button blocks any replay until the button is
 * released.
 */
using CALNELIA.Audio;
using UnityEngine;

public class PropAudio : MonoBehaviour
{
    // Unity3D Callbacks
    protected virtual void Start()
    {
        _data = ManageTemplate<AudioDatas>.Instance;
        _audio = new mAudio(gameObject, false, _data.WindowEdge, false);
        _isBtnDown = _isTrigger = false;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0)) _isBtnDown = true;
        // Releasing the button clears both flags, so a new play can start.
        if (Input.GetMouseButtonUp(0)) { _isBtnDown = false; _isTrigger = false; }
        if (_audio.IsPlay()) return;
        PlayAudio();
    }

    /// <summary>
    /// 飞入屏幕音
    /// </summary>
    protected virtual void PlayAudio()
    {
        if(transform.position.x > -11.0f || transform.position.x < -30.0f)
        {
            if(_isTrigger && _isBtnDown) return;
            _audio.Play();
            _isTrigger = true;
        }
    }

    // Class Members
    protected AudioDatas _data;
    protected mAudio _audio;
    protected bool _isBtnDown;
    protected bool _isTrigger;
}
