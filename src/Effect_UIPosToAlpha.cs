/*
 * Sets the CanvasGroup alpha each frame from _curve, sampled at |(y + _offset) / _max|. With the
 * defaults, y = -25 samples 0 and y = 20 samples 1.
 */
using UnityEngine;

public class Effect_UIPosToAlpha : MonoBehaviour
{
    #region FieldsAndProps
    [SerializeField]
    public AnimationCurve _curve;
    public float _offset = 25, _max = 45;
    CanvasGroup _cg;
    #endregion
    #region Methods
    void Awake()
    {
        _cg = GetComponent<CanvasGroup>();
    }
    void Update()
    {
        _cg.alpha = _curve.Evaluate(Mathf.Abs((this.transform.position.y + _offset) / _max));
    }
    #endregion 
}
