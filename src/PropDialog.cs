/*
 * Shows a prop's description panel while its button is held. Pointer down arms the Down state and
 * Update counts the held time. After 0.1 seconds, ShowLog fills the cached texts, shows the panel
 * and plays a paper sound once. Releasing from any non-Null state hides the panel and resets the
 * timer.
 */
using CALNELIA.Audio;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 长按增益道具时显示文本信息
/// </summary>
/// <remarks>
/// 商城道具属性按钮点击之后展现Propdialog内属性文本说明 将Dialog背景文本改成对应的相应数值。
/// 挂载在不同增益道具的按钮点击之后显示文本说明
/// </remarks>
public class PropDialog : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    // Public Members
    /// <summary>
    /// 对应道具在列表中的ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 要显示的文本GameObject
    /// </summary>
    public GameObject _ob;

    /// <summary>
    /// 道具名字
    /// </summary>
    public Text _name;

    /// <summary>
    /// 道具说明
    /// </summary>
    public Text _log;

    /// <summary>
    /// 道具说明2
    /// </summary>
    public Text _log2;

    // Unity3D Callbacks
    /// <summary>
    /// 初始化
    /// </summary>
    private void Start()
    {
        _ob.SetActive(false);
        // ID must be a valid index into BaseDatas' prop name array and both log arrays; the texts
        // are cached once here.
        str_name = ManageTemplate<BaseDatas>.Instance.mPropNameArray[this.ID] + " : ";
        str_log = ManageTemplate<BaseDatas>.Instance.mPropLogArrayT[this.ID];
        str_log2 = ManageTemplate<BaseDatas>.Instance.mPropLogArrayB[this.ID];
        _state = ClickState.Null;
        _t = 0;
        _audioData = ManageTemplate<AudioDatas>.Instance;
        _audio = new mAudio(gameObject, false, _audioData.Paper, false);
    }

    private void Update()
    {
        if (_state == ClickState.Down)
        {
            _t += Time.deltaTime;
            // ShowLog switches the state to Show, so the timer stops and the panel and sound fire
            // once per press.
            if (_t >= 0.1f)
            {
                this.ShowLog();
            }
        }
        else
        {
            return;
        }
    }

    // Class Methods
    /// <summary>
    /// 按钮点击事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Only a press from Null arms the timer, so a second pointer down during a hold does not
        // restart it.
        if (_state == ClickState.Null)
        {
            _state = ClickState.Down;
        }
    }
    /// <summary>
    /// 按钮松开事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        // A release before 0.1 seconds also resets the state, so a short tap never shows the
        // panel.
        if (_state != ClickState.Null)
        {
            this.HideLog();
        }
    }

    private void ShowLog()
    {
        _state = ClickState.Show;
        _t = 0;
        _name.text = this.str_name;
        _log.text = this.str_log;
        _log2.text = this.str_log2;
        _ob.SetActive(true);
        _audio.Play();
    }

    private void HideLog()
    {
        _state = ClickState.Null;
        _t = 0;
        _ob.SetActive(false);
    }

    // Class Members
    public enum ClickState
    {
        Null,
        Down,
        Show
    }

    private string str_name;
    private string str_log;
    private string str_log2;
    private float _t;
    private ClickState _state;
    private AudioDatas _audioData;
    private mAudio _audio;
}
