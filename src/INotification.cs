/*
 * Schedules a local Android notification for the next 21:30 whenever the app is paused, and
 * cancels all notifications when it starts or resumes. The title and message depend on the system
 * language and on whether all heroes are unlocked, inviting the player either to play or to claim
 * a hero.
 */
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using System;

public class INotification : MonoBehaviour
{
    private static string _title;
    private static string _message;

    void Awake()
    {
        if( IPrefsManage.Instance.mIsAllHerosUnlocked )
        {
            if( Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional )
            {
                _title = "[爬爬虫]";
                _message = "游戏时间到了.来吧来吧!";
            }
            else
            {
                _title = "[Crawling Worm]";
                _message = "What?! Time for games? Come on!";
            }
        }
        else
        {
            if( Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional )
            {
                _title = "[爬爬虫]";
                _message = "有新头像解锁了!快来领取奖励吧!";
            }
            else
            {
                _title = "[Crawling Worm]";
                _message = "A new hero to unlock! Come and get the reward!";
            }
        }

        // Clears notifications left from an earlier session so none fires while the game is open.
        CleanNotification();
    }

    void OnApplicationPause(bool paused)
    {
        // 21:30 matches the default free-hero time in GetLocalTimeManager.
        if (paused)
            NotificationMessage( _message, 21, 30, true );
        else
            CleanNotification();
    }

    /// <summary>
    /// 触发设定时间推送信息
    /// </summary>
    /// <param name="message">信息内容</param>
    /// <param name="hour">小时</param>
    /// <param name="minute">分钟</param>
    public static void NotificationMessage(string message, int hour, int minute, bool isRepeatDay)
    {
        int currentYear = DateTime.Now.Year;
        int currentMonth = DateTime.Now.Month;
        int currentDay = DateTime.Now.Day;

        DateTime newDate = new DateTime( currentYear, currentMonth, currentDay, hour, minute, 0 );
        NotificationMessage( message, newDate, isRepeatDay );
    }

    /// <summary>
    /// 根据时间发送信息
    /// </summary>
    public static void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
    {
        double seconds;
        // The delay is counted from whole hours and minutes only, ignoring the date and the
        // current seconds.
        if (DateTime.Now > newDate)
        {
            // The target has already passed today, so the delay wraps to tomorrow: at 22:00 with a
            // 21:30 target, 86400 − 79200 + 77400 = 84600 seconds, which is 23.5 hours.
            seconds = 86400 - (DateTime.Now.Hour * 3600 + DateTime.Now.Minute * 60) + (newDate.Hour * 3600 + newDate.Minute * 60);
        }
        else
        {
            // At 20:00 with a 21:30 target, 77400 − 72000 = 5400 seconds.
            seconds = newDate.Hour * 3600 + newDate.Minute * 60 - (DateTime.Now.Hour * 3600 + DateTime.Now.Minute * 60);
        }
        NotificationManager.SendWithAppIcon( TimeSpan.FromSeconds( seconds ), _title, message, new Color( 0, 0.6f, 1 ), NotificationIcon.Message );
    }

    void CleanNotification()
    {
        NotificationManager.CancelAll();
    }
}
