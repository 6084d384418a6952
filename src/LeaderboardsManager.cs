/*
 * Signs the local user into the platform's social service on start, and once that succeeds, loads
 * and prints their friends. Score reports and the leaderboard UI are skipped silently while the
 * user is not authenticated, and ReportScore defaults to the leaderboard ID in _lbID.
 */
using UnityEngine.SocialPlatforms;
using System;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine;

public class LeaderboardsManager : ControllerSingleton<LeaderboardsManager>
{
    private const string _lbID = "com.welvania.crawlingworm.score";

    void Start()
    {
        Social.localUser.Authenticate( new Action<bool>( HandleAuthenticated ) );

        print( "*************************************" );
    }

    void HandleAuthenticated(bool success)
    {
        print( "***HandleAuthenticated: sucess = " + success );
        if (success)
            Social.localUser.LoadFriends( new Action<bool>( HandleFriendsLoaded ) );
    }

    void HandleFriendsLoaded(bool success)
    {
        foreach (IUserProfile profile in Social.localUser.friends)
        {
            print( "* friend = " + profile );
        }
    }

    public void ReportScore(long score, string leaderboardID = _lbID)
    {
        // Without authentication the score is dropped, not queued for later.
        if (Social.localUser.authenticated)
            Social.ReportScore( score, leaderboardID, new Action<bool>( HandleScoreReported ) );
    }

    public void HandleScoreReported(bool success)
    {
        print( "***HandleScoreReported: sucess = " + success );
    }

    public void ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
            Social.ShowLeaderboardUI();
    }
}
