/*
 * UFO prop. A hit from the player head or a prop trigger starts its animation, shakes the camera,
 * removes its collider and starts its sounds. Each StartMove call flies it in a straight line to a
 * random point. On arrival it picks the next target, triggers "halo" and waits for another
 * StartMove. After _maxNum moves, the next StartMove plays "end" and takes it out of the list.
 */
using UnityEngine;

using CALNELIA.Audio;

/// <summary>
/// 道具30 - UFO
/// </summary>
public class Prop30 : PropBase<Prop30>
{
    public GameObject _ob;
    public Transform _point;
    public uint _maxNum = 5;
    public float _speed = 1;

    // UFO动画
    Animator _ani;
    /// <summary>
    /// Counts the moves started so far. StartMove compares it with _maxNum.
    /// </summary>
    uint _counter;
    // UFO位置
    bool _isMovement;
    Vector2 _originPos;
    Vector2 _targetPos;
    float _t;
    /// <summary>
    /// Distance from origin to target, used so that the speed is set in world units rather than by
    /// the whole trip.
    /// </summary>
    float _mult;

    // 音效
    AudioDatas _audioData;
    mAudio _audio_move;
    mAudio _audio_airborne;
    mAudio _audio_die;
    mAudio _audio_hit;

    void Start()
    {
        // Must be set before Init, which measures the distance from this point.
        _originPos = transform.position;
        Init();
        _ani = gameObject.GetComponent<Animator>();
        _counter = 0;
        _isMovement = false;

        _audioData = ManageTemplate<AudioDatas>.Instance;
        _audio_move = new mAudio(gameObject,true, _audioData.UFO[0]);
        _audio_airborne = new mAudio(gameObject, false, _audioData.UFO[1]);
        _audio_die = new mAudio(gameObject, false, _audioData.UFO[2]);
        _audio_hit = new mAudio(gameObject, false, _audioData.PowerWave);
        new mAudio(gameObject, false, _audioData.PropDrop);
    }

    void Update()
    {
        Movement();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerHeadTrigger" || other.tag == "PropTrigger")
        {
            _ani.SetTrigger("start");
            CameraShake();
            DestroyCollider(gameObject.GetComponent<CircleCollider2D>());
            _audio_hit.Play();
            _audio_move.Play();
        }
    }

    void Movement()
    {
        if (!_isMovement)
            return;

        // _t grows by _speed / distance per second. At _speed 1, a 4-unit trip takes 4 seconds. If
        // the target equals the origin, 1/_mult is infinity and the trip ends on that frame.
        _t += Time.deltaTime * (1 / _mult) * _speed;

        if (_t >= 1)
        {
            // 执行回正
            transform.position = _targetPos;
            // The arrival point becomes the next origin, so the next trip starts from where the
            // UFO stands.
            _originPos = _targetPos;

            Init();
            _isMovement = false;
            _ani.SetTrigger("halo");
            _audio_airborne.Play();
            _audio_move.SetVolume(0.2f);
        }
        else
            transform.position = Vector2.Lerp(_originPos, _targetPos, _t);
    }

    // 产出
    public void GiveOut()
    {
        Instantiate(_ob, _point.position, Quaternion.identity);
    }

    // 开始移动
    public void StartMove()
    {
        // The check comes before the increment. With _maxNum 5, five moves run and the sixth call
        // ends the UFO.
        if (_counter >= _maxNum)
        {
            DeleteInList(gameObject);
            _ani.SetTrigger("end");
            _audio_die.Play();
        }
        else
        {
            _isMovement = true;
            _counter++;
            _audio_move.SetVolume(1);
        }
    }

    public void End()
    {
        Event_Destroy(0);
        DeleteInList(gameObject);
    }

    void Init()
    {
        // The target is random within -8 to 8 on each axis, in world coordinates.
        _targetPos = new Vector2(Random.Range(-8f, 8f), Random.Range(-8f, 8f));
        _t = 0;
        _mult = Vector2.Distance(_originPos, _targetPos);
    }
}
