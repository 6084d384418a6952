using UnityEngine;

/// <summary>
/// Plays the edge sound outside the y range -15.6 to 9.4, once per press, as PropAudio does for x.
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
