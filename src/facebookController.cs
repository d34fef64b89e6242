/*
 * Shows a score in a text field, starting from the saved HighScore preference (0 when absent), and
 * passes leaderboard requests to gpgc.
 */
using UnityEngine;
using UnityEngine.UI;

public class facebookController : MonoBehaviour
{

    public GooglePlayGamesController gpgc;
    public Text playerScore;

    public void facebookButton()
    {
    }

    public void postScore(int i) {
        playerScore.text = i.ToString();
    }

    void Start()
    {
        playerScore.text = PlayerPrefs.GetInt("HighScore",0).ToString();
    }


    public void getScores()
    {
        gpgc.showGoogleLeaderBoard();
    }
}
