/*
 * Laser gun. Every frame it points head at _endPoint and stretches _line to fit. After StartLaser,
 * _endPoint follows the snake's last segment. Every 0.1 seconds, mDeleteBody_last(2) is called
 * while the snake list holds more than 4 entries. Then the laser hides and "end" is triggered 0.5
 * seconds later.
 */
using UnityEngine;
using System.Collections;

using CALNELIA.Audio;

public class Prop31_laserGun : MonoBehaviour
{
    public Transform head;
    public Transform _startPoint;
    public Transform _endPoint;
    public Transform _line;
    public Transform _glow;

    PlayerManage _pm;
    ITime _time;
    /// <summary>
    /// True from StartLaser until the snake list drops to 4 entries or fewer.
    /// </summary>
    bool _isDel;

    // 动画
    Animator _ani;

    // 音效
    AudioDatas _audioData;
    mAudio _audio_start;
    mAudio _audio_loop;

	void Start()
    {
        _pm = ManageTemplate<PlayerManage>.Instance;
        _time = new ITime();
        _isDel = false;
        _ani = gameObject.GetComponent<Animator>();
        _audioData = ManageTemplate<AudioDatas>.Instance;
        _audio_start = new mAudio(gameObject, false, _audioData.LaserStart);
        _audio_loop = new mAudio(gameObject, true, _audioData.LaserLoop);
        _audio_start.Play();
        HideLaser();
    }

	void Update()
    {
        DeleteSnake();

        Laser();
    }

    void DeleteSnake()
    {
        if (!_isDel)
            return;

        // Reads the last entry every frame while deleting, so mSnakeList must not be empty.
        _endPoint.position = _pm.mSnakeList[_pm.mSnakeList.Count - 1].position;

        if (_time.mDeltaTime(0.1f))
        {
            // When the list is at 4 or fewer, deletion stops for good: _isDel goes false and the
            // laser hides.
            if (_pm.mSnakeList.Count > 4)
                _pm.mDeleteBody_last(2);
            else
            {
                _isDel = false;
                HideLaser();
                StartCoroutine(OnWaitMoment());
            }
        }
    }

    /// <summary>
    /// Gives a 0.5 second pause after the laser hides before the "end" animation.
    /// </summary>
    IEnumerator OnWaitMoment()
    {
        yield return new WaitForSeconds(0.5f);

        _ani.SetTrigger("end");
    }

    // 开始激光
    public void StartLaser()
    {
        _isDel = true;
    }

    // 显示激光
    public void ShowLaser()
    {
        _startPoint.gameObject.SetActive(true);
        _endPoint.gameObject.SetActive(true);
        _line.gameObject.SetActive(true);
        _glow.gameObject.SetActive(true);
        _audio_loop.Play();
    }

    // 隐藏激光
    public void HideLaser()
    {
        _startPoint.gameObject.SetActive(false);
        _endPoint.gameObject.SetActive(false);
        _line.gameObject.SetActive(false);
        _glow.gameObject.SetActive(false);
        _audio_loop.Stop();
        // HideLaser also plays the start sound, so Start's own call to HideLaser plays it once
        // more.
        _audio_start.Play();
    }

    public void OnDestroy()
    {
        Destroy(gameObject);
    }

    Vector2 GetTargetPos()
    {
        return Vector2.zero;
    }

    void Laser()
    {
        // The gap minus 2.5 units, halved, gives the x scale of the line. For example, a distance
        // of 6.5 gives scale 2.
        float dis = Vector2.Distance(head.position, _endPoint.position) - 2.5f;

        _line.localScale = new Vector3(dis/2, 1, 1);

        // Turns the head so that its x axis points from head to _endPoint.
        head.localRotation = Quaternion.FromToRotation(Vector2.right, _endPoint.position - head.position);
    }
}
