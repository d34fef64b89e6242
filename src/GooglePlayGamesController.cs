/*
 * Sets up the Google Play Games platform at Start and, on request, shows its leaderboard, first
 * submitting the stored high score when there is one. showGoogleLeaderBoard reads the high score
 * from the GameManagerData singleton and signs the local user in if needed. It then reports the
 * score and opens the leaderboard UI once the report succeeds.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/*
 * Google play games leaderboards
 * **/
public class GooglePlayGamesController : MonoBehaviour
{

    int score;

    // Use this for initialization
    void Start()
    {
        // Activate makes Play Games the platform behind Unity's Social API, so the later Social
        // calls go through it.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        PlayGamesPlatform.DebugLogEnabled = true;

    }

    public void showGoogleLeaderBoard()
    {

        // score is only overwritten by a positive high score; otherwise it keeps its value from an
        // earlier call, starting at 0.
        if (GameManagerData.GM != null && GameManagerData.GM.highScore > 0)
        {
            score = GameManagerData.GM.highScore;
        }


        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                // With a zero score the board opens without a report, and a failed sign-in with a
                // positive score only logs and shows nothing.
                if (score > 0)
                {
                    if (success)
                    {
                        Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success2) =>
                        {
                            print("Report score 2");
                            if (success2)
                            {

                                print("Show leaderboard3.");
                                PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
                            }
                        });
                    }
                    else
                        print("Problem");
                }
                else
                {
                    print("Show leaderboard4.");

                    PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
                }
            });
        }
        else
        {
            if (score > 0)
            {
                Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) =>
                {
                    print("Report score 1");
                    if (success)
                    {
                        print("Show leaderboard1.");
                        PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
                    }
                    else
                        print("Problem");
                });
            }
            else
            {
                print("Show leaderboard2.");
                PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
            }
        }



    }


}
