using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives every screen from the static flags. Update checks them each frame, and the order of the
/// checks sets the priority when more than one is true.
/// </summary>
public class GameController : MonoBehaviour
{
    public TouchMovement _tm; 
    public TestScript _ts;
    public ShopUI _shopUI;
    public Text HighScoreText;

    public static bool isMainMenu = false, isShopMenu = false;

    public static bool isClickHere, isAlive = false, isS2, isDead = false;

    public static bool isSecondChance = false;   //Indicates when second change mode for the player has to be enabled
    public static bool isRevive = false;  //to indicate whether its a revive or not.
    public static bool canUseSecondChance;

    public GameObject characterSelect, homeScreen, shopMenu, clickHere, secondChance;

    public GameObject GameplayScreen;
    public CameraMovement cameraMovement;

    public List<GameObject> allCharacters = new List<GameObject>();
    public GameObject parentOfCharacters;

    public GameObject soundSlash, adsSlash;

    public static int characterNumber;

    public GameObject particleSystem; //for the totalscore on home screen
    public static float time1Second;
    public static bool showInterAd = false;

    public  void Awake()
    {
        // The list is filled in child order, which is the order ResetPositionOfCharacters indexes
        // by. Awake runs only once, so children added later are not in the list.
        isRevive = false;

        //adding all children of the "Container" in the list "allCharacters"
        for (int i = 0; i < parentOfCharacters.transform.childCount; i++)
        {
            allCharacters.Add(parentOfCharacters.transform.GetChild(i).gameObject);
        }
    }

    private void Start(){
        isMainMenu = true;
        isShopMenu = false;
        isAlive = false;
        isDead = false;
        isClickHere = false;
        isSecondChance = false;
        isS2 = false;
        _tm = _shopUI.targetForCamera.gameObject.GetComponent<TouchMovement>();
        GameManagerData.GM.recentlyRevived = false;
    }

    private void Update()
    {
        if (isMainMenu)
        {
            homeScreen.SetActive(true);
            shopMenu.SetActive(false);
            characterSelect.SetActive(false);
            clickHere.SetActive(false);
            secondChance.SetActive(false);
            cameraMovement.enabled = false;
            GameplayScreen.SetActive(false);
            HighScoreText.text = "High score: " + GameManagerData.GM.highScore;

        }
        else if (isShopMenu)
        {
            shopMenu.SetActive(true);
            homeScreen.SetActive(false);
            clickHere.SetActive(false);
            secondChance.SetActive(false);
            cameraMovement.enabled = false;
            GameplayScreen.SetActive(false);
        }
        // This chain is separate from the isMainMenu/isShopMenu one above. A later branch here can
        // override the panels that chain just set.
        if (isClickHere)
        {
            clickHere.SetActive(true);
            characterSelect.SetActive(false);
            homeScreen.SetActive(false);
            secondChance.SetActive(false);
            shopMenu.SetActive(false);
            GameplayScreen.SetActive(false);
            cameraMovement.enabled = true;

            //to get the car on the road after the second chance
            if (!isRevive)
            {
                // Skipped on a revive so the character stays where revivePlayer moved it instead
                // of returning to the road start.
                ResetPositionOfCharacters();
            }

        }
        else if (isDead)
        {
            _shopUI.BackButton();
            GameManagerData.GM.score = -1;

            //show particle on totalscore on home screen
            particleSystem.SetActive(true);

            isMainMenu = true;
            isShopMenu = false;
            isAlive = false;
            isDead = false;
            isClickHere = false;
            isSecondChance = false;


        }
        else if (isAlive)
        {
            GameManagerData.GM.UpdateScore();
            characterSelect.SetActive(true);
            cameraMovement.enabled = true;

            clickHere.SetActive(false);
            homeScreen.SetActive(false);
            shopMenu.SetActive(false);
            if (isS2)
            {
                GameplayScreen.SetActive(false);

            }
            else
            {
                GameplayScreen.SetActive(true);
            }

            
        }
        else if (isSecondChance)
        {
            //Second chance is only after isAlive is true i.e after the game play has started
            homeScreen.SetActive(false);
            characterSelect.SetActive(false);
            shopMenu.SetActive(false);
            clickHere.SetActive(false);
            if (canUseSecondChance)
            {
                secondChance.SetActive(true);
            }
            GameplayScreen.SetActive(false);
        }
    }

    #region Shop

    public void enableShop()
    {
        isMainMenu = false;
        isSecondChance = false;
        isShopMenu = true;
    }

    #endregion

    #region Main Menu

    //Back to home Screen from the score screen as this is used there
    public void backToHomeScreen()
    {
        ResetPositionOfCharacters();
        // Restores normal time in case play was paused or slowed with timeScale.
        Time.timeScale = 1;
        // The run is over: an odd mine count would start the second-chance wait again.
        _shopUI.targetForCamera.GetComponent<TouchMovement>().evenOdd = 0;
        isAlive = false;
        isMainMenu = true;
        isShopMenu = false;
        isSecondChance = false;
    }

    public void ToggleSound()
    {
        if (soundSlash.activeSelf)
        {
            soundSlash.SetActive(false);
        }
        else
        {
            soundSlash.SetActive(true);
        }
    }

    public void ToggleAds()
    {
        // Turning it off and back on runs adSlash.OnEnable, which buys the ads removal and hides
        // the slash again when the purchase fails.
        adsSlash.SetActive(false);
        adsSlash.SetActive(true);
    }

    #endregion

    /// <summary>
    /// Every character is moved to the start spot for the current first road piece. Index 0 or any
    /// value above 3 keeps (0, 1, 0). allCharacters must hold at least childCount entries.
    /// </summary>
    public void ResetPositionOfCharacters()
    {
        for (int i = 0; i < parentOfCharacters.transform.childCount; i++)
        {
            allCharacters[i].transform.localPosition = new Vector3(0f, 1f, 0f);
            if (_ts.indexOfFirstRoad == 0)
            {
                allCharacters[i].transform.localPosition = new Vector3(0f, 1f, 0f);
            }else if (_ts.indexOfFirstRoad == 1){
                allCharacters[i].transform.localPosition = new Vector3(-2f, 1f, -4f);
            }else if (_ts.indexOfFirstRoad == 2){
                allCharacters[i].transform.localPosition = new Vector3(0f, 1f, -4f);
            }else if (_ts.indexOfFirstRoad == 3){
                allCharacters[i].transform.localPosition = new Vector3(0f, 1f, -4f);
            }
        }
    }



    public void revivePlayer()
    {
        _shopUI.revive(false);
        _tm = _shopUI._tm;
        isRevive = true;
        // Puts the player back at the position the camera stored, and isRevive keeps the
        // tap-to-start screen from resetting it.
        _tm.GetComponent<Transform>().position = cameraMovement.playerPosition;
    }

    public void revivePlayerOld()
    {
        _shopUI.revive(true);
        isRevive = true;

        // passing the score to the next game

        PlayerPrefs.SetInt("REV_SCORE", GameManagerData.GM.score); //save the game before it closing.

        //for all chars
        for (int i = 0; i < parentOfCharacters.transform.childCount; i++)
        {
            allCharacters[i].transform.localPosition = new Vector3(TouchMovement.platpos.x, 1f, TouchMovement.platpos.z);
            Debug.Log("Last Road Pos: " + allCharacters[i].transform.localPosition);
        }
        //maintaining the score
        int scoreTemp = PlayerPrefs.GetInt("REV_SCORE");

        GameManagerData.GM.score = scoreTemp;
        GameManagerData.GM.scoreText.text = "Score:" + scoreTemp;

    }

    public void secondChanceButtonPressed()
    {
        // Needs an object tagged "adm" that holds an AdManager. Otherwise this throws.
        GameObject.FindGameObjectWithTag("adm").GetComponent<AdManager>().viewRewardVideo();
    }

}
