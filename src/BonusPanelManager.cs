/*
 * Redeems bonus codes typed into an input field. A code is accepted only if it appears in
 * _redeemCode and is not yet in the slash-separated list saved in PlayerPrefs. Update re-checks
 * the current text about once a second to show the valid or used marker. Btn_OK runs the same
 * check, records the code, and passes the new total of redeemed codes to GetFreeReward, which
 * grants heroes or gold by tier. An invalid code shakes the input field through a coroutine, and
 * every button press plays the menu click and panel sounds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BonusPanelManager : PanelBehaviour
{
    public Animator _confirmationPanel;
    public CanvasGroup _btn_true, _btn_false;
    public Text _txt_input;
    public InputField _ipt_input;
    public Text _txt_log;

    private PanelOpenAudioManager _menuAudio;

    /// <summary>
    /// Fixed list of accepted codes; a match needs exact, case-sensitive string equality.
    /// </summary>
    private string[] _redeemCode = new string[] {"99c97o65","49m11198","t66i50m1","0999e675","1s46g100",
                                                "a6852m11","6101e69c","53r10510","2a7054w1","09l103i7",
                                                "155n1011","04g72w56","o115105r","7357m103","2106c745",
                                                 "8o97107m","75t59i10","9108m766","0e101s10","9g7761a4",
                                                 "6110m78e","62c99111","r7963a11","4w112l80","64i97113",
                                                 "n81g65w1","19114o82","66r108m1","1528367c","105116o8",
                                                 "4m68t110","117i8569","m103e118","s8670g11","9119a87m",
                                                 "71e11112","0c8872r1","14a121w8","973l1091","22i90n74",
                                                 "g50123w9"
                                                 };

    private int _counter;
    private Vector2 _basePos;

    /// <summary>
    /// Base hero count for hero rewards; tiers three and five add one and two to it.
    /// </summary>
    public static int _GetHeroNumber = 3;

    public static string _GetLog = string.Empty;

    private void Start()
    {
        _btn_true.alpha = 0;
        _btn_false.alpha = 0;

        _menuAudio = ManageTemplate<PanelOpenAudioManager>.Instance;

        _basePos = _ipt_input.transform.position;
        // Whole-second start time, so the first Update check waits until a full second has passed.
        _counter = (int)Time.time;
    }

    private void Update()
    {
        // Throttles the check to about once per second: with _counter 5 the check runs once
        // Time.time exceeds 6, then _counter becomes that whole second. Text not in the code list
        // leaves both markers unchanged here.
        if (_counter + 1 < Time.time)
        {
            _counter = (int)Time.time;

            if (CheckCode(_txt_input.text))
            {
                if (IsNotUsed(_txt_input.text))
                {
                    _btn_true.alpha = 1;
                    _btn_false.alpha = 0;
                }
                else
                {
                    _btn_true.alpha = 0;
                    _btn_false.alpha = 1;
                }
            }
        }
    }

    /// <summary>
    /// Linear search over _redeemCode using the input field's current text; both callers pass that
    /// same text as the argument.
    /// </summary>
    private bool CheckCode(string code)
    {
        foreach (string i in _redeemCode)
        {
            if (_txt_input.text == i)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Used codes are kept as one string such as "a/b/". RemoveEmptyEntries drops the empty piece
    /// after the trailing slash, so "a/b/" yields two codes.
    /// </summary>
    private bool IsNotUsed(string code)
    {
        string str = PlayerPrefs.GetString("FUCKID");
        string[] user = str.Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
        
        //如果传入值为空...
        if (code.Length == 0) return true;

        for (int i = 0; i < user.Length; i++)
        {
            //如果找到相同则 return false.
            if (code == user[i])
                return false;
        }

        return true;
    }

    public void Btn_OK()
    {
        if (CheckCode(_txt_input.text))
        {
            if (IsNotUsed(_txt_input.text))
            {
                _btn_true.alpha = 1;
                _btn_false.alpha = 0;

                // The first code starts the list and later codes are appended, each followed by a
                // slash, so the stored string always ends with one.
                if (PlayerPrefs.GetString("FUCKID") == string.Empty)
                {
                    PlayerPrefs.SetString("FUCKID", _txt_input.text + "/");
                }
                else
                {
                    PlayerPrefs.SetString("FUCKID", PlayerPrefs.GetString("FUCKID") + _txt_input.text + "/");
                }

                string str = PlayerPrefs.GetString("FUCKID");
                string[] freebies = str.Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
                // The reward depends on the total of codes redeemed, counting the one just added,
                // so the first redemption gets tier 1.
                GetFreeReward(freebies.Length);

                // Closes this panel and opens the confirmation panel, which shows the text
                // GetFreeReward just set.
                gameObject.GetComponent<Animator>().SetTrigger("end");
                _confirmationPanel.SetTrigger("start");
            }
            else
            {
                _btn_true.alpha = 0;
                _btn_false.alpha = 1;
            }
        }
        else
        {
            _btn_true.alpha = 0;
            _btn_false.alpha = 1;
            StartCoroutine(InputFieldShaking());
        }

        // The sounds play whatever the outcome, including after a successful redemption.
        _menuAudio.ButtonDown();
        _menuAudio.OpenPanel();
    }

    /// <summary>
    /// Maps the redeemed-code count to a reward: 1 gives _GetHeroNumber random heroes (3 by
    /// default), 2 gives 5000 gold, 3 gives one extra hero, 4 gives 10000 gold, and 5 or more gives
    /// two extra heroes. Zero grants nothing.
    /// </summary>
    private void GetFreeReward(int counter)
    {
        if (counter == 0)
            return;
        else if (counter == 1)
        {
            ManageTemplate<BuyPrizeBase>.Instance.Purchase_HeroRandom(_GetHeroNumber);

            // Language 0 shows the English message; any other value shows the Chinese one.
            if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == 0)
                _txt_log.text = string.Format("Get {0} free hero rewards!", _GetHeroNumber);
            else
                _txt_log.text = string.Format("成功领取 {0} 个英雄奖励!", _GetHeroNumber);
        }
        else if (counter == 2)
        {
            ManageTemplate<BuyPrizeBase>.Instance.Purchase_Gold(5000);

            if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == 0)
                _txt_log.text = "Success to receive 5000 Gold Award!";
            else
                _txt_log.text = "成功领取5000金币奖励!";
        }
        else if (counter == 3)
        {
            ManageTemplate<BuyPrizeBase>.Instance.Purchase_HeroRandom(_GetHeroNumber + 1);

            if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == 0)
                _txt_log.text = string.Format("Get {0} free hero rewards!", _GetHeroNumber + 1);
            else
                _txt_log.text = string.Format("成功领取 {0} 个英雄奖励!", _GetHeroNumber + 1);
        }
        else if (counter == 4)
        {
            ManageTemplate<BuyPrizeBase>.Instance.Purchase_Gold(10000);

            if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == 0)
                _txt_log.text = "Success to receive 10000 Gold Award!";
            else
                _txt_log.text = "成功领取10000金币奖励!";
        }
        else
        {
            ManageTemplate<BuyPrizeBase>.Instance.Purchase_HeroRandom(_GetHeroNumber + 2);

            if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == 0)
                _txt_log.text = string.Format("Get {0} free hero rewards!", _GetHeroNumber + 2);
            else
                _txt_log.text = string.Format("成功领取 {0} 个英雄奖励!", _GetHeroNumber + 2);
        }
    }

    public void Btn_Back()
    {
        gameObject.GetComponent<Animator>().SetTrigger("end");
        _menuAudio.ButtonDown();
        _menuAudio.OpenPanel();
    }

    public void Btn_ToFacebook()
    {
        // Does nothing when the device language is Chinese or Simplified Chinese; otherwise it
        // opens the external page in the system browser.
        if (Application.systemLanguage == SystemLanguage.Chinese ||
            Application.systemLanguage == SystemLanguage.ChineseSimplified)
            return;

        Application.OpenURL("https://www.facebook.com/placeholder-page");
    }

    public void Btn_CleanInput()
    {
        // The valid marker keeps its current alpha; only the used marker is hidden.
        _ipt_input.text = string.Empty;
        _btn_false.alpha = 0;
    }

    /// <summary>
    /// Jitters the input field sideways by up to half a unit, then returns it to the position
    /// captured in Start.
    /// </summary>
    private IEnumerator InputFieldShaking()
    {
        int counter = 0;

        while (true)
        {
            // Post-increment: counters 0 to 10 move the field for 11 frames, and the pass that
            // sees 11 restores it and ends.
            if (counter++ > 10)
            {
                _ipt_input.transform.position = _basePos;
                yield break;
            }

            _ipt_input.transform.position = new Vector2(_basePos.x + Mathf.Sin(Time.time * 80) / 2, _basePos.y);

            yield return null;
        }
    }
}
