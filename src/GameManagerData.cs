/*
 * Keeps the score, high score and coin count, loads and saves them through PlayerPrefs, and writes
 * them into Text elements found by child index under the object tagged Canvas. Start keeps a
 * single persistent instance in the static GM and then loads the stored values. Update re-finds
 * the Text references when the high score label is gone, then pushes the coin count to the screen
 * and to storage every frame. UpdateScore adds one point per elapsed second and records each new
 * high score locally and through the object tagged fb.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManagerData : MonoBehaviour
{
    #region Varibles

    #region Declarations

    public GameObject MainCanvas;
    /// <summary>
    /// score starts at -1 and keeps that value on a first run, because only the else branch of
    /// PermanentStoreData reads it from storage.
    /// </summary>
    public int score = -1, coinCounter, highScore;

    public Text scoreText, highScoreText, coinCounterText, coinCounterTextShop,
    scoreTextGameOver, highScoreTextGameOver, coinCounterTextGameOver;
    public bool recentlyRevived;


    private int theFirstRun;

    private float timeCounter = 0f;

    #endregion

    public static GameManagerData GM
    {
        get; set;
    }

    #endregion
    #region Functions

    private void Awake()
    {
        recentlyRevived = false;
        MainCanvas = GameObject.FindWithTag("Canvas");
        // These child-index paths depend on the exact order of the Canvas hierarchy, and Update
        // repeats the same lookups, so a layout change has to be made in both places.
        highScoreText = this.MainCanvas.transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).GetComponent<Text>();
        scoreText = this.MainCanvas.transform.GetChild(5).transform.GetChild(0).GetComponent<Text>();
        coinCounterText = this.MainCanvas.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).GetComponent<Text>();
        coinCounterTextShop = this.MainCanvas.transform.GetChild(1).transform.GetChild(4).GetComponent<Text>();

        highScoreTextGameOver = this.MainCanvas.transform.GetChild(2).transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>();
        scoreTextGameOver = this.MainCanvas.transform.GetChild(2).transform.GetChild(2).transform.GetChild(0).GetComponent<Text>();
        coinCounterTextGameOver = this.MainCanvas.transform.GetChild(2).transform.GetChild(3).GetComponent<Text>();
    }

    // Use this for initialization
    void Start()
    {
        MakeThisTheOnlyGameManager();
        PermanentStoreData();
    }

    // Update is called once per frame
    void Update()
    {

        // A destroyed Unity object tests as false, so when the Canvas is replaced the persistent
        // manager re-finds every reference here.
        if (!highScoreText)
        {
            MainCanvas = GameObject.FindWithTag("Canvas");
            highScoreText = this.MainCanvas.transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).GetComponent<Text>();
            scoreText = this.MainCanvas.transform.GetChild(5).transform.GetChild(0).GetComponent<Text>();
            coinCounterText = this.MainCanvas.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).GetComponent<Text>();
            coinCounterTextShop = this.MainCanvas.transform.GetChild(1).transform.GetChild(4).GetComponent<Text>();

            highScoreTextGameOver = this.MainCanvas.transform.GetChild(2).transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>();
            scoreTextGameOver = this.MainCanvas.transform.GetChild(2).transform.GetChild(2).transform.GetChild(0).GetComponent<Text>();
            coinCounterTextGameOver = this.MainCanvas.transform.GetChild(2).transform.GetChild(3).GetComponent<Text>();
            Debug.Log("High score text updated......");


        }


        coinCounterTextGameOver.text = "Coins: " + coinCounter;
        // The coin count is written every frame, so any change to coinCounter is stored without a
        // separate save call.
        PlayerPrefs.SetInt("CoinCount", coinCounter);
        this.coinCounterText.text = "x " + coinCounter;
        this.coinCounterTextShop.text = "Coins: " + coinCounter;


    }


    private void PermanentStoreData()
    {
        coinCounter = PlayerPrefs.GetInt("CoinCount");
        theFirstRun = PlayerPrefs.GetInt("SavedFirstRun");

        // GetInt returns 0 for a missing key, so a device with no SavedFirstRun entry takes this
        // branch: it seeds 5000 coins and zero scores and marks the first run as done.
        if (theFirstRun == 0)
        {
            theFirstRun++;
            PlayerPrefs.SetInt("SavedFirstRun", 1);
            PlayerPrefs.SetInt("CoinCount", 5000);
            coinCounter = 5000;
            PlayerPrefs.SetInt("Score", 0);
            PlayerPrefs.SetInt("HighScore", 0);

            Debug.Log("First time run");
        }
        else
        {
            coinCounter = PlayerPrefs.GetInt("CoinCount");
            score = PlayerPrefs.GetInt("Score");
            this.getHighStoredScore();

            theFirstRun++;
        }

    }

    public void getHighStoredScore()
    {
        highScore = PlayerPrefs.GetInt("HighScore", 0);
    }

    //The real-game part
    public void UpdateScore()
    {

        // timeCounter holds the time of the last increment. With timeCounter 3.0 and Time.time
        // 4.2, score goes up by one and timeCounter becomes 4.2, so the score rises at most once
        // per second. It only changes while scoreText exists.
        if (Time.time - timeCounter >= 1f)
        {
            if (scoreText)
            {
                score++;
                timeCounter = Time.time; //Reset the start time

                this.scoreText.text = "Score:" + score;
                this.scoreTextGameOver.text = "Score:" + score;
            }

        }


        // Each new best is saved and posted at once; since the score climbs one point per second,
        // this runs every second while a record is being set.
        if (score > highScore)
        {
            highScore = score;
            PlayerPrefs.SetInt("HighScore", highScore);
            GameObject.FindGameObjectWithTag("fb").GetComponent<facebookController>().postScore(highScore);
            Debug.Log("High score is === " + highScore);

        }

        this.highScoreText.text = "High score: " + highScore;
        this.highScoreTextGameOver.text = "High score: " + highScore;
    }


    private void MakeThisTheOnlyGameManager()
    {
        // The first manager becomes GM and survives scene loads, and any later copy destroys its
        // own GameObject, so the static reference stays on one instance.
        if (GM == null)
        {
            DontDestroyOnLoad(gameObject);
            GM = this;
        }
        else
        {
            if (GM != this)
            {
                Destroy(gameObject);
            }
        }
    }



    #endregion
}
