/*
 * Switches which player ball is shown and puts a run back into its starting state. Start shows the
 * ball stored in GameController.characterNumber, and each Pick method shows one slot's ball and
 * label while hiding the rest, keeping characterNumber and targetForCamera on the same object.
 * BackButton and revive look up that ball's TouchMovement through targetForCamera and undo what a
 * death did to it: the pause, the hidden mesh and collider, the particles and the raised speed.
 * BackButton also resets the score, the mine count and the road chain through TestScript, while
 * revive keeps them.
 */
using UnityEngine;

public class ShopUI : MonoBehaviour
{
    public TestScript _ts;
    public static ShopUI Instance { get; set; }
    public TouchMovement _tm;
    public GameObject[] characters;
    public GameObject[] charactersText;
    public Transform targetForCamera;

    
    void Start()
    {
        // Only this slot is activated here, and the other slots keep whatever active state the
        // scene gave them. characterNumber must be a valid index into characters.
        characters[GameController.characterNumber].SetActive(true);
        targetForCamera = characters[GameController.characterNumber].transform;
        // BackButton and revive look _tm up again from targetForCamera, so it follows the picked
        // skin.
        _tm = characters[GameController.characterNumber].gameObject.GetComponent<TouchMovement>();
    }



    /// <summary>
    /// Starts a fresh run. Time.timeScale goes back to 1 because GameOverFinal pauses with 0.
    /// evenOdd goes back to 0, so the next mine hit makes it odd again and GameOverFinal opens the
    /// second-chance panel instead of ending the run.
    /// </summary>
    public void BackButton()
    {
        Time.timeScale = 1;
        _tm = targetForCamera.GetComponent<TouchMovement>();
        targetForCamera.GetComponent<TouchMovement>().evenOdd = 0;
        // A death wait still pending from the last run (a fall off the road) is dropped with it.
        _tm.StopAllCoroutines();
        GameController.isMainMenu = false;
        GameController.isShopMenu = false;
        GameController.isClickHere = true;
        GameController.canUseSecondChance = true;
        GameController.isS2 = false;
        GameManagerData.GM.score = -1;
        GameManagerData.GM.scoreText.text = "Score:0";
        GameManagerData.GM.recentlyRevived = false;
        // ClearRoads destroys the current pieces and builds a new chain with firstRIdx back at 0,
        // so the ball's first-road and last-road checks read the new pieces.
        _ts.ClearRoads();
        _tm.isAlive = true;
        _tm.isGameOver = false;
        // This restarts the ten-second clock that ChangeSpeed uses, and speed is reset below.
        // Together they mean a new run starts at startSpeed, for example 2.6, and reaches 2.8 only
        // after ten more seconds.
        _tm.time = Time.time;
        // The ball is reached here through characterNumber rather than _tm. The Pick methods set
        // both this index and targetForCamera, so both name the same object. Clearing the
        // constraints lets the rigidbody move on every axis again.
        characters[GameController.characterNumber].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        // A mine hit in TouchMovement turned off the renderer and the collider. Both must come
        // back, or the ball stays invisible and gets no collisions.
        characters[GameController.characterNumber].GetComponent<MeshRenderer>().enabled = true;
        characters[GameController.characterNumber].GetComponent<Collider>().enabled = true;
        characters[GameController.characterNumber].GetComponent<TouchMovement>().isAlive = true;
        // This hides the particle object that the mine hit moved onto the ball and played.
        _tm.particleSystem.SetActive(false);
        _tm.speed = _tm.startSpeed;


    }
    /// <summary>
    /// Resumes play after a death. With reset=false the score and the recentlyRevived flag are
    /// kept, and unlike BackButton it leaves the roads, canUseSecondChance and the mine count
    /// (evenOdd) alone, so the next mine hit ends the run.
    /// </summary>
    public void revive(bool reset = true)
    {
        Time.timeScale = 1;
        // _tm is fetched again so that a ball picked in the shop since Start is the one revived.
        _tm = targetForCamera.GetComponent<TouchMovement>();
        GameController.isMainMenu = false;
        GameController.isShopMenu = false;
        GameController.isClickHere = true;
        GameController.isS2 = false;
        if (reset) {
            GameManagerData.GM.score = -1;
            GameManagerData.GM.scoreText.text = "Score:0";
            GameManagerData.GM.recentlyRevived = false;
        }
        // These are TouchMovement's own flags: isAlive lets DragFunc3 take presses again, and
        // isGameOver lets Update resume speed, position and drag handling. GameController.isAlive
        // and isDead are not touched here.
        _tm.isAlive = true;
        _tm.isGameOver = false;
        _tm.time = Time.time;
        characters[GameController.characterNumber].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        characters[GameController.characterNumber].GetComponent<MeshRenderer>().enabled = true;
        characters[GameController.characterNumber].GetComponent<Collider>().enabled = true;
        characters[GameController.characterNumber].GetComponent<TouchMovement>().isAlive = true;
        _tm.particleSystem.SetActive(false);
        _tm.speed = _tm.startSpeed;


    }

    /// <summary>
    /// Shows slot 0 and its label and hides every other slot, so exactly one ball is active.
    /// charactersText must be at least as long as characters. The camera target and characterNumber
    /// move to the shown ball, which Start, BackButton and revive then use.
    /// </summary>
    public void PickWhite()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 0)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Same pattern as PickWhite, for slot 1.
    /// </summary>
    public void PickRed()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 1)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Slot 2. The log line prints the transform of the ball just shown.
    /// </summary>
    public void PickBlue()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 2)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                Debug.Log("Picked 8 ball?? =========" + characters[i].transform);
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Same pattern as PickWhite, for slot 3.
    /// </summary>
    public void PickSmiley()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 3)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Same pattern as PickWhite, for slot 4.
    /// </summary>
    public void Pick8Ball()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 4)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Slot 5. If characters has fewer than six entries, every ball and label is hidden, and
    /// targetForCamera and characterNumber keep their previous values, so they point at a now
    /// hidden ball.
    /// </summary>
    public void PickEarth()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 5)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Same pattern as PickWhite, for slot 6.
    /// </summary>
    public void PickEyeball()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 6)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Same pattern as PickWhite, for slot 7.
    /// </summary>
    public void PickGolfBall()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 7)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Same pattern as PickWhite, for slot 8.
    /// </summary>
    public void PickMarbleBall()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 8)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Same pattern as PickWhite, for slot 9.
    /// </summary>
    public void PickMarsBall()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 9)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Same pattern as PickWhite, for slot 10.
    /// </summary>
    public void PickStar()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 10)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Same pattern as PickWhite, for slot 11.
    /// </summary>
    public void PickPyramid()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 11)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Same pattern as PickWhite, for slot 12.
    /// </summary>
    public void PickBullet()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 12)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Same pattern as PickWhite, for slot 13.
    /// </summary>
    public void PickChip()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 13)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Same pattern as PickWhite, for slot 14.
    /// </summary>
    public void PickRainball()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == 14)
            {
                characters[i].SetActive(true);
                charactersText[i].SetActive(true);
                targetForCamera = characters[i].transform;
                GameController.characterNumber = i;
            }
            else
            {

                characters[i].SetActive(false);
                charactersText[i].SetActive(false);
            }
        }

    }
}
