/*
 * Grants a free random hero once a day at a fixed local time and shows a countdown to it. The next
 * grant time is kept in PlayerPrefs under FreeTime as year/month/day/hour/minute. A coroutine
 * started in Start checks it each second, and when the clock passes it, stores the next slot and
 * plays the panel animation that unlocks a hero. Nothing runs once all heroes are unlocked.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using System;

public class GetLocalTimeManager : MonoBehaviour
{
    public static int _freeHour = 21;
    public static int _freeMinute = 30;

    public Text _txt_countdown_title;
    public Text _txt_countdown;

    public Animator _freeHeroPanel;

    void Start()
    {
        if( IPrefsManage.Instance.mIsAllHerosUnlocked )
        {
            _txt_countdown_title.text = _txt_countdown.text = "";
            _freeHeroPanel.gameObject.SetActive( false );
        }
        else
            StartCoroutine( GetFreeReward() );
    }

    public IEnumerator GetFreeReward()
    {
        DateTime currentTime = GetCurrentTime();
        DateTime nextTime = GetNextTime();

        while (true)
        {
            currentTime = GetCurrentTime();
            if (FreeReward( nextTime, currentTime ))
                nextTime = GetNextTime();

            // TimeSpan text keeps fractions of a second after a dot, e.g. 01:29:59.5000000, and
            // splitting at the dot leaves 01:29:59.
            string time = (nextTime - currentTime).ToString();
            time = time.Split( new char[ 1 ] { '.' }, StringSplitOptions.RemoveEmptyEntries )[ 0 ];

            _txt_countdown.text = time;

            yield return new WaitForSeconds( 1f );
        }
    }

    bool FreeReward(DateTime nextTime, DateTime currentTime)
    {
        if (currentTime > nextTime)
        {
            // The next slot is saved before the hero is given, so the next check compares against
            // the later time.
            SaveNextTime();

            StartCoroutine( IE_GetHero() );

            return true;
        }

        return false;
    }

    IEnumerator IE_GetHero()
    {
        _freeHeroPanel.SetBool( "IsOpen", true );
        _freeHeroPanel.GetComponent<FreeHeroPanelManage>().mUnlockRandHero();

        yield return new WaitForSeconds( 1f );

        _freeHeroPanel.SetBool( "IsOpen", false );
    }

    DateTime GetCurrentTime()
    {
        return DateTime.Now;
    }

    DateTime GetNextTime()
    {
        string str = PlayerPrefs.GetString( "FreeTime" );
        // An empty value means no time was ever stored, so one is created and saved first.
        if( PlayerPrefs.GetString( "FreeTime" ) == string.Empty )
            str = SaveNextTime();

        string[] arrayString = str.Split( new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries );

        return new DateTime( int.Parse( arrayString[ 0 ] ), int.Parse( arrayString[ 1 ] ), int.Parse( arrayString[ 2 ] ), int.Parse( arrayString[ 3 ] ), int.Parse( arrayString[ 4 ] ), 0 );
    }

    string SaveNextTime()
    {
        string time;
        // Hours and minutes are compared as one HHMM number: at 20:59, 2059 is below 2130, so
        // today's slot is used; at 21:30 or later the slot moves to tomorrow.
        if( DateTime.Now.Hour * 100 + DateTime.Now.Minute < _freeHour * 100 + _freeMinute )
            time = DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day + "/" + _freeHour + "/" + _freeMinute;
        else
        {
            DateTime tomorrow = DateTime.Now.AddDays( 1 );
            time = tomorrow.Year + "/" + tomorrow.Month + "/" + tomorrow.Day + "/" + _freeHour + "/" + _freeMinute;
        }

        PlayerPrefs.SetString( "FreeTime", time );
        return time;
    }
}
