using UnityEngine;

/// <summary>
/// Plays the purchase sound, gated by the vertical position.
/// </summary>
public class PurchaseAudio : PropAudio
{
    protected override void PlayAudio()
    {
        if (this.transform.position.y > 9.4f || this.transform.position.y < -15.6f)
            if (_isTrigger && _isBtnDown) return;
        else
        {
            _audio.Play();
            _isTrigger = true;
        }
    }
}
