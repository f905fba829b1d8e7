using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Games service: sign-in, the leaderboard of the level reached and the level achievements.
/// </summary>
public class LevelController : MonoBehaviour {

    //Singleton pattern instance
    public static LevelController instance;

    //Leaderboard of the level reached
    public string leaderboardId = "YOUR_LEADERBOARD_ID";

    //Achievements, each unlocked once the level beside it is reached
    public string[] achievementIds = new string[0];
    public int[] achievementLevels = new int[0];

    void Awake () {

        //instance as this script
        instance = this;
    }

    /// <summary>
    /// One button for both: signs in when signed out, and out when signed in.
    /// </summary>
    public void ConnectOrDisconnectOnGooglePlayGames () {

        if ( PlayGamesPlatform.Instance.IsAuthenticated() ) {
            PlayGamesPlatform.Instance.SignOut();
        } else {
            PlayGamesPlatform.Instance.Authenticate( null );
        }
    }

    /// <summary>
    /// Signs in first when needed, then shows the leaderboard.
    /// </summary>
    public void OpenLeaderboardsScore () {

        if ( PlayGamesPlatform.Instance.IsAuthenticated() ) {
            PlayGamesPlatform.Instance.ShowLeaderboardUI( leaderboardId );
        } else {
            PlayGamesPlatform.Instance.Authenticate( success => {
                if ( success ) {
                    PlayGamesPlatform.Instance.ShowLeaderboardUI( leaderboardId );
                }
            } );
        }
    }

    //Post the level reached to the leaderboard
    public void ReportScore ( int score ) {

        PlayGamesPlatform.Instance.ReportScore( score, leaderboardId );
    }

    //Unlock every achievement whose level is reached
    public void CheckIfThereAreAnyUnlockedAchievements ( int level ) {

        for ( int i = 0; i < achievementIds.Length; i++ ) {
            if ( level >= achievementLevels[i] ) {
                PlayGamesPlatform.Instance.UnlockAchievement( achievementIds[i] );
            }
        }
    }
}
