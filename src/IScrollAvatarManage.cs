/*
 * Snaps the hero scroll to whole slots. Pointer down marks the scroll as free and moving, and
 * pointer up starts OnEndDrag. OnEndDrag waits until horizontal velocity drops under 500, picks a
 * target slot from the direction of motion, then either sets the target directly or hands off to
 * MovementToNextPosition to ease there. GetNextPosition also writes the chosen slot into
 * PlayerGlobal.mRoleID. A new pointer down sets _isFreeScroll, and either coroutine stops on its
 * next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// 用于检测英雄滚动条滚动情况，并计算滚动条最终位置并强制改变滚动条静止时的最终位置。
/// </summary>
/// <remarks>
/// 英雄选择滚动条滚动相关设置
/// </remarks>
public class IScrollAvatarManage : ControllerSingleton<IScrollAvatarManage>, IPointerDownHandler, IPointerUpHandler
{
    // Public Properties
    public ScrollRect mSr
    {
        get { return _sr; }
    }

    public int mGridCount
    {
        get { return _gridCount; }
    }

    public float mSpace
    {
        get { return _space; }
    }

    public bool mIsFreeScroll
    {
        get { return _isFreeScroll; }
    }

    public bool mIsScrolling
    {
        get { return _isScrolling; }
    }

    // Public Members
    public Transform _ScrollRect;
    public float DecelerationRate = 0.001f;


    // Unity3D Callbacks
    private void Awake()
    {
        _sr = GetComponent<ScrollRect>();
        _gridCount = BaseDatas.mMaximumAvatar;
        // This spacing puts the first slot at 0 and the last at 1, so slot i sits at i * _space;
        // with 11 slots they are 0.1 apart.
        _space = 1.0f / (_gridCount - 1);
        _sr.horizontalNormalizedPosition = 0;
        _isFreeScroll = true;
        _isScrolling = false;
        // Starts the scroll on the saved hero, overriding the 0 set above.
        _sr.horizontalNormalizedPosition = ManageTemplate<IPrefsManage>.Instance.mCurrentHero * _space;
    }

    // IPointerDownHandler implementation
    public void OnPointerDown(PointerEventData eventData)
    {
        _isFreeScroll = true;
        _isScrolling = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _isFreeScroll = false;
        StartCoroutine(OnEndDrag());
    }

    /// <summary>
    /// Each frame it quits if the scroll is grabbed again; otherwise, once velocity is under 500,
    /// it picks the target on the first such frame and tests for an end on the frames after.
    /// </summary>
    private IEnumerator OnEndDrag()
    {
        bool change = true;
        float nextPos = 0;

        while (true)
        {
            if (_isFreeScroll) yield break;
            if (Mathf.Abs(_sr.velocity.x) < 500)
            {
                if (change)
                {
                    // A non-negative velocity targets the slot at or below the current position; a
                    // negative one targets the next slot above it.
                    if (_sr.velocity.x >= 0)    // right
                    {
                        nextPos = GetNextPosition(_sr.horizontalNormalizedPosition, 0.0f);
                    }
                    else                        // left
                    {
                        nextPos = GetNextPosition(_sr.horizontalNormalizedPosition, 1.0f);
                    }
                    change = false;
                }
                else
                {
                    // A position outside 0..1 is clamped to the edge and the snap ends there.
                    if (BeyondBoundary())
                    {
                        _isFreeScroll = true;
                        _isScrolling = false;
                        yield break;
                    }
                    // Positive velocity with the position below the target, or negative velocity
                    // with it above, sets the position exactly to the target and ends the snap.
                    if (_sr.velocity.x > 0 && _sr.horizontalNormalizedPosition < nextPos)
                    {
                        _sr.horizontalNormalizedPosition = nextPos;
                        _isFreeScroll = true;
                        _isScrolling = false;
                        yield break;
                    }
                    else if (_sr.velocity.x < 0 && _sr.horizontalNormalizedPosition > nextPos)
                    {
                        _sr.horizontalNormalizedPosition = nextPos;
                        _isFreeScroll = true;
                        _isScrolling = false;
                        yield break;
                    }
                    // Only a positive remainder here hands over to the eased move; otherwise the
                    // loop checks again next frame.
                    if (((_sr.horizontalNormalizedPosition * _gridCount * 185) % _gridCount) > 0)
                    {
                        StartCoroutine(MovementToNextPosition(nextPos));
                        yield break;
                    }
                }
            }
            yield return 0;
        }
    }

    private IEnumerator MovementToNextPosition(float targetPos)
    {
        float originPos = _sr.horizontalNormalizedPosition;
        while (true)
        {
            if (_isFreeScroll) yield break;
            // Moves DecelerationRate per frame toward the target and clamps on overshoot; going
            // from 0.40 to 0.50 at 0.001 takes about 100 frames.
            if (originPos > targetPos)
            {
                _sr.horizontalNormalizedPosition -= DecelerationRate;
                if (_sr.horizontalNormalizedPosition < targetPos)
                {
                    _sr.horizontalNormalizedPosition = targetPos;
                    _isFreeScroll = true;
                    _isScrolling = false;
                    yield break;
                }
            }
            else if (originPos < targetPos)
            {
                _sr.horizontalNormalizedPosition += DecelerationRate;
                if (_sr.horizontalNormalizedPosition > targetPos)
                {
                    _sr.horizontalNormalizedPosition = targetPos;
                    _isFreeScroll = true;
                    _isScrolling = false;
                    yield break;
                }
            }
            else yield break;
            yield return null;
        }
    }

    private bool BeyondBoundary()
    {
        if (_sr.horizontalNormalizedPosition < 0.0f)
        {
            _sr.horizontalNormalizedPosition = 0;
            return true;
        }
        if (_sr.horizontalNormalizedPosition > 1.0f)
        {
            _sr.horizontalNormalizedPosition = 1.0f;
            return true;
        }
        return false;
    }

    private float GetNextPosition (float currentPos, float augmenter) //计算下一个位置的坐标
    {
        // Example with _space 0.1: position 0.43 gives slot 4, so augmenter 0 targets 0.4 and
        // augmenter 1 targets 0.5; the slot is clamped to 0..31.
        PlayerGlobal.mRoleID = (int)(this.mGetCurrentGridID(currentPos) + augmenter);
        if(PlayerGlobal.mRoleID>31) PlayerGlobal.mRoleID = 31;
        if (PlayerGlobal.mRoleID < 0) PlayerGlobal.mRoleID = 0;
        return (PlayerGlobal.mRoleID * _space);
    }

    public float mGetCurrentGridID ( float currentPos)
    {
        // Adding 0.1 before truncating means a position up to 0.1 slot below a slot counts as that
        // slot, so 3.95 slots gives 4.
        return (int)(currentPos / _space + 0.1);
    }

    // Class Members
    private ScrollRect _sr;
    private int _gridCount;
    private float _space;
    private bool _isFreeScroll;
    private bool _isScrolling;
}
