/*
 * Big-head prop. Start turns off head collision checks and the head trigger, starts the HP lock
 * countdown and grows the hero's head along _enlargeCurve while the player is paused. When the
 * countdown ends, the head shrinks along _narrowCurve, the checks are restored and the prop is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class prop09_trigger : PropBase<prop09_trigger>
{
    /// <summary>
    /// The curves are read over time 0 to 1. Scale = curve value × _maxScale + _originScale, so a
    /// curve value of 1 gives the base size + 3.
    /// </summary>
    public AnimationCurve _enlargeCurve, _narrowCurve;//两个动画曲线
    public float _maxScale = 3, _speed = 1.5f;//放大倍数, 动画速度

    // 角色
    Transform _hero, _trigger;

    // 大小
    float _originScale;

    // 动画相关
    private float _timer, _scale;

    // 音效
    CALNELIA.Audio.AudioDatas _audioData;
    CALNELIA.Audio.mAudio _audio_bigHead;
    CALNELIA.Audio.mAudio _audio_die;

    void Awake()
    {
        _timer = 0;
        _scale = 0;
        // The base size is this prop's own x scale, not the hero's, yet it is applied to the hero.
        _originScale = transform.localScale.x;

        _audioData = ManageTemplate<CALNELIA.Audio.AudioDatas>.Instance;
        _audio_bigHead = new CALNELIA.Audio.mAudio(gameObject, false, _audioData.BigHead);
        _audio_die = new CALNELIA.Audio.mAudio(gameObject, false, _audioData.PropDie);
    }

    protected virtual void Start()
    {
        // mSnakeList must not be empty, and its first entry needs at least two children.
        _hero = ManageTemplate<PlayerManage>.Instance.mSnakeList[0].GetChild(0);
        _trigger = ManageTemplate<PlayerManage>.Instance.mSnakeList[0].GetChild(1);

        // 大头期间HP锁定, 锁定结束时缩回
        ControllerSingleton<CountdownPanel>.Instance.mHPLockStart(transform.position);

        // Collision checks stay off during the big head and come back only at the end of
        // DoNarrowHead.
        ControllerSingleton<PlayerHeadCollider>.Instance.mIsCheck = false;
        _trigger.GetComponent<CircleCollider2D>().enabled = false;
        StartCoroutine(DoEnlargeHead());
        _audio_bigHead.Play();
    }

    void Update()
    {
        // The shrink starts once, when the countdown ends; Update then stops.
        if (ControllerSingleton<CountdownPanel>.Instance.mGetEnd())
        {
            // Turning the component off stops Update, so the shrink starts only once.
            enabled = false;
            DestroyCollider(gameObject.GetComponent<CircleCollider2D>());
            StartCoroutine(DoNarrowHead());
            _audio_die.Play();
        }
    }

    IEnumerator DoEnlargeHead()//修改主角大小的协同程序
    {
        ManageTemplate<PlayerManage>.Instance.mPause = true;

        while(true)
        {
            // At _speed 1.5, each curve runs for about 0.67 seconds.
            _timer += _speed * Time.deltaTime;
            _scale = _enlargeCurve.Evaluate(_timer) * _maxScale + _originScale;

            if (_timer >= 1)
            {
                // The last evaluated _timer is past 1, so the scale is set exactly to base +
                // _maxScale.
                _hero.localScale = new Vector3(_originScale + _maxScale, _originScale + _maxScale, _originScale + _maxScale);
                // Reset here so that DoNarrowHead starts its curve from 0.
                _timer = 0;
                _scale = 0;
                ManageTemplate<PlayerManage>.Instance.mPause = false;
                break;
            }
            _hero.localScale = new Vector3(_scale, _scale, _scale);
            yield return null;
        }
    }

    IEnumerator DoNarrowHead()
    {
        while (true)
        {
            _timer += _speed * Time.deltaTime;
            _scale = _narrowCurve.Evaluate(_timer) * _maxScale + _originScale;

            if (_timer >= 1)
            {
                // Sets the head exactly back to its base size before the checks are restored.
                _hero.localScale = new Vector3(_originScale, _originScale, _originScale);
                ControllerSingleton<PlayerHeadCollider>.Instance.mIsCheck = true;
                _trigger.GetComponent<CircleCollider2D>().enabled = true;
                Event_Destroy(0);
                break;
            }
            _hero.localScale = new Vector3(_scale, _scale, _scale);
            yield return null;
        }
    }
}
