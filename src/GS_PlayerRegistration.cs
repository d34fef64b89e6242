/*
 * Drives a friends leaderboard panel and a social screen by switching their GameObjects on and
 * off. DisplayFriendsScores copies up to four entries from parallel rank, name and score arrays
 * into rows under the leaderboard's third child. It then hides the unused rows and shows the
 * board, and the Hide methods switch each screen back off. The nested structs and list class
 * describe serializable user and score records.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GS_PlayerRegistration : MonoBehaviour
{

    public GameObject leaderboardGO;
    public GameObject facebookScreenGO;
    int highScoreFromGManager;
    public string thisPlayerScore;
    public string thisPlayerRank;
    public string thisPlayerName;
    public Text playerScore;
    int friendSize;
    /// <summary>
    /// friendNames, friendScores and friendRankes are parallel arrays: index i of each fills the
    /// same leaderboard row.
    /// </summary>
    string[] friendNames = {"a","s","d","f"};
    string[] friendScores = { "a", "s", "d", "f" };
    string[] friendRankes = { "a", "s", "d", "f" };


    [System.Serializable]
    public struct user
    {
        public string name;
        public string id;
    }

    [System.Serializable]
    public struct userData
    {
        public user user;
        public string score;
    }

    public class JsonToUser
    {
        public List<userData> data;
    }


    public void PostScoreToLeaderboard()
    {
        facebookScreenGO.SetActive(true);

    }

    public void convertJSONtoObject(string rawData, bool isFirstTime)
    {

    }


    public void DisplayFriendsScores()
    {

        // Each row's children 1, 2 and 3 hold the rank, name and score Text components.
        GameObject panel = leaderboardGO.transform.GetChild(2).gameObject;


        Debug.Log(friendSize);

        // Both bounds apply: with friendSize 2 only rows 0 and 1 are written, and with friendSize
        // 6 the loop stops after row 3.
        for (int i = 0; i < 4 && i < friendSize; i++)
        {
            panel.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = friendRankes[i];
            panel.transform.GetChild(i).GetChild(2).GetComponent<Text>().text = friendNames[i];
            panel.transform.GetChild(i).GetChild(3).GetComponent<Text>().text = friendScores[i];

        }


        // Only the filled rows stay on.
        for (int i = 0; i < 4; i++)
        {
            panel.transform.GetChild(i).gameObject.SetActive(i < friendSize);
        }

        leaderboardGO.SetActive(true);
    }

    public void HideLeaderBoardBttn()
    {
        leaderboardGO.SetActive(false);
    }

    public void HideFacebookScreen()
    {
        facebookScreenGO.SetActive(false);
    }

}
