/*
 * Laser prop. A hit from the player head or a prop trigger spawns the laser gun, plays "end",
 * shakes the camera, removes the prop from the list and removes its collider.
 */
using UnityEngine;

public class Prop31 : PropBase<Prop31>
{
    public GameObject _laserGun;
    Animator _ani;
    CALNELIA.Audio.AudioDatas _audioData;

    void Start()
    {
        _ani = gameObject.GetComponent<Animator>();
        _audioData = ManageTemplate<CALNELIA.Audio.AudioDatas>.Instance;
        new CALNELIA.Audio.mAudio(gameObject, false, _audioData.PropDrop);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerHeadTrigger" || other.tag == "PropTrigger")
        {
            Instantiate(_laserGun);
            _ani.SetTrigger("end");
            CameraShake();
            DeleteInList(gameObject);
            DestroyCollider(gameObject.GetComponent<CircleCollider2D>());
        }
    }
}
