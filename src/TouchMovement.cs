/*
 * Moves the player ball and decides when a run ends. FixedUpdate pushes the ball forward at speed
 * and spins it according to its object name. Update grows and trims the road chain through
 * TestScript, raises speed every ten seconds, stores recent positions and turns a mouse-button
 * drag into sideways movement. Collisions collect coins, count mine hits in evenOdd and treat
 * leaving the road as death. GameOverFinal then pauses the game after a second and opens the
 * secondChance panel on an odd count or ends the run on an even one. GameController statics hold
 * the shared state, and ShopUI resets this component's fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TouchMovement : MonoBehaviour
{
    public GameObject particleSystem;
    public TestScript _ts;
    
    public bool isAlive;
    public float timer;
    public float speed;
    public float startSpeed = 2.6f;
    public float originalPosX;
    public float originalPosY;
    public float originalPosZ;
    private float rotation;
    public float rotationSpeed;
    public float GameOverHeight = -2f;
    public static float PlayerPositionZ;
    public static Vector3 platpos;

    public static TouchMovement _tm { get; set; }
    private float testtime;
    public float xPos;
    public bool isGameOver;
    public static Vector3 lastRoadPos;
    private Vector3 mouseDownPos;
    private Vector3 currentMousePos;
    private Vector3 ballDownPos;
    public static Vector3 posOnSecondChance;
    private float dragPlaneDistance = 10;

    string[] sphericalCharacters = new string[] { "WhiteBall", "BowlingBall","BlueBall", "SmileyBall", "8 ball", "earth", "eyeBall", "golfBall", "marbleBall", "marsBall", "RainBall" };

    
    public int evenOdd = 0;

    public GameObject secondChance;

    private void test()
    {
        testtime+=0.4f;
    }
    /// <summary>
    /// The start spot depends on the first road prefab, so TestScript's Start must already have set
    /// indexOfFirstRoad: 0 gives (0, 1, 0), 1 gives (-1.5, 1, -4), and 2 or 3 gives (0, 1, -4). A
    /// fall off the road sends the ball back here.
    /// </summary>
    void Start()
    {
        time =  0;
        speed = startSpeed;
        isAlive =   true;
        if (_ts.indexOfFirstRoad == 0)
        {
            originalPosX = 0;
            originalPosY = 1.0f;
            originalPosZ = 0;
        }
        else if (_ts.indexOfFirstRoad == 1)
        {
            originalPosX = -1.5f;
            originalPosY = 1.0f;
            originalPosZ = -4;
        }
        else if (_ts.indexOfFirstRoad == 2)
        {
            originalPosX = 0;
            originalPosY = 1.0f;
            originalPosZ = -4;
        }
        else if (_ts.indexOfFirstRoad == 3) {
            originalPosX = 0;
            originalPosY = 1.0f;
            originalPosZ = -4;
        }

        transform.localPosition = new Vector3(originalPosX,
                                            originalPosY, originalPosZ);
        rotation = 0;
        transform.localScale = new Vector3(transform.localScale.x * 1.5f, transform.localScale.y * 1.5f, transform.localScale.z * 1.5f); //1.5x scale all 3 axes
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // platpos starts at the start spot and later follows the last contact with a
        // platFrom-tagged object.
        platpos = transform.localPosition;

    }

    /// <summary>
    /// evenOdd counts mine hits since the last BackButton. Example: the first hit makes it 1, so
    /// after a second the game pauses with the panel shown; a second hit makes it 2, and the run
    /// ends with isDead set. Each branch sets the flag its own guard checks, so later copies skip
    /// it. Speed is 0 during the wait and back at startSpeed afterwards.
    /// </summary>
    private IEnumerator GameOverFinal() {
        if (evenOdd > 0) {
            if (evenOdd % 2 == 1 && !GameController.isAlive) {
                speed = 0;
                yield return new WaitForSeconds(1f);
                Debug.Log("turning Alive to true aishdasodahsdo");
                GameController.isAlive = true;
                GameController.isS2 = true;
                Time.timeScale = 0.0f;
                secondChance.transform.Find("Second chance button").gameObject.SetActive(false);
                secondChance.SetActive(true);
                speed = startSpeed;
                StopAllCoroutines();
            }
            else if (evenOdd % 2 == 0 && !GameController.isDead) {
                speed = 0;
                yield return new WaitForSeconds(1f);
                Time.timeScale = 0.0f;
                GameController.isAlive = false;
                GameController.isDead = true;
                speed = startSpeed;
                StopAllCoroutines();
            }
        }

    }
    void FixedUpdate()
    {
        // Gravity is set globally on every step. The whole velocity is then overwritten, so any x
        // or y speed from physics lasts only one step, and sideways motion comes from DragFunc3
        // moving the transform.
        Physics.gravity = new Vector3(0, -300.0f, 0);

        
        HandleRotations();
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.forward * speed;
        
    }
    private float timeAfterCollisionExit;
    public float time;
    

    void Update()
    {
        // Finds the TestScript on the object tagged dec29 every frame. This local hides the _ts
        // field.
        TestScript _ts = GameObject.FindGameObjectWithTag("dec29").GetComponent<TestScript>();


        // Example: with the last piece at z 529 and the ball at 524, the gap is 5, which is under
        // 6, so three pieces are added.
        if (_ts.lastRoadZ() - (transform.position).z < 6) //if the last/new road is almost on us 
        {
            _ts.addRoad3(); //add at the END of the LINE !!! after that, in this file, we set this last road to be the last that we have *done
            lastRoadPos = _ts.lastRoadPos(); 
        }
        
        if (transform.position.z - _ts.firstRoadZ() > 48)
        {
            _ts.deactivateFirstRoadZ(3);
        
        }
        
        // After game over, position, speed and drag updates stop, but the road upkeep above still
        // runs.
        if (!isGameOver)
        {
            PlayerPositionZ = transform.localPosition.z;
            ChangeSpeed();
            UpdatePositionEverySecond();
            DragFunc3();
            
        }
        // This starts a new coroutine every frame while the guards inside hold; the first one to
        // finish its wait stops the others, so they do not act again after a revive or reset.
        StartCoroutine(GameOverFinal());
    }
    /// <summary>
    /// Coin and Mine are exclusive branches. A platFrom contact only records platpos at height 1.
    /// </summary>
    void OnCollisionEnter(Collision collision) //detect collisions
    {
        Debug.Log(collision.gameObject.name);
        if (collision.gameObject.tag == "platFrom") {
            Debug.Log(collision.gameObject.name);
            platpos = new Vector3(transform.localPosition.x, 1, transform.localPosition.z);
        }
        if (collision.gameObject.tag == "Coin")
        {
            coinSound.instance.playCoinSound();
            GameManagerData.GM.coinCounter++;
            Destroy(collision.gameObject);
        }
        else if (collision.gameObject.tag == "Mine")
        {
            Debug.Log("turning to dead mine");
            // The hit raises evenOdd, which GameOverFinal reads. The ball is hidden by turning off
            // its renderer and collider, which ShopUI turns back on.
            evenOdd++;
            GameController.isAlive = false;
            isAlive = false;
            GameObject.FindGameObjectWithTag("adm").GetComponent<AdManager>().InterstitialShow();
            particleSystem.SetActive(true);
            particleSystem.GetComponent<ParticleSystem>().Play();
            particleSystem.transform.localPosition = transform.localPosition;
            CancelInvoke("test");
            Debug.Log("time died: " + testtime);
            testtime = 0;
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.GetComponent<Collider>().enabled = false;
        }
        else if (collision.gameObject.tag == "Road")
        {
        }
    }
    void OnCollisionStay(Collision collision) //detect collisions
    {
        timeAfterCollisionExit = Time.time; //after some ms -----> GAME OVER
        timer = 0;
    }
    void OnCollisionExit(Collision collision) //detect collisions
    {
        if (collision.gameObject.tag == "Road") {
            // OnCollisionStay stamps the time on every contact frame, so the stamp is older than
            // now only when the ball touches nothing any more: it has left the road.
            if (Time.time - timeAfterCollisionExit >= 0.005f)
            {
                Debug.Log("turning to dead");
                GameController.isAlive = false;
                GameController.isDead = true;
                isAlive = false;
                GameObject.FindGameObjectWithTag("adm").GetComponent<AdManager>().InterstitialShow();
                // Unlike a mine hit, a fall puts the ball straight back on its start spot and sets
                // isDead, but leaves evenOdd unchanged.
                transform.localPosition = new Vector3(originalPosX,
                                           originalPosY, originalPosZ);
                CancelInvoke("test");
                Debug.Log("time died: " + testtime);
                testtime = 0;
            }
            // Runs on every Road exit, deadly or not, so lastRoadPos holds the world position of
            // the last piece left.
            lastRoadPos = collision.gameObject.transform.position;
            Debug.Log("last road position changed to == " + lastRoadPos.x + "y == " + lastRoadPos.y + "z == " + lastRoadPos.z);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        
    }

    private void DragFunc3()
    {
        // A new press is taken only while the ball is alive.
        if (Input.GetMouseButtonDown(0) && isAlive)
        {
            mouseDownPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dragPlaneDistance);
            mouseDownPos = Camera.main.ScreenToWorldPoint(mouseDownPos);
            // Kept apart from originalPos, the start spot that a fall off the road goes back to.
            ballDownPos = transform.position;
        }

        if (Input.GetMouseButton(0) && isAlive)
        {
            currentMousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dragPlaneDistance);
            currentMousePos = Camera.main.ScreenToWorldPoint(currentMousePos);
            // The ball moves by the world-space change in drag position since the press, counted
            // from where the ball was at the press; the plane is dragPlaneDistance in front of the
            // camera. The change is scaled by 0.93, so a drag of 1 unit moves the ball 0.93.
            Vector3 transformPosition = ballDownPos + (currentMousePos - mouseDownPos) * 0.93f; //*0.88f to be able to reach corners

            // Only x follows the finger.
            transform.position = new Vector3(transformPosition.x, transform.position.y, transform.position.z);
        }
    }
    private float pos3secSavedAt;
    private float pos5secSavedAt;
    public static Vector3 pos3sec;
    public static Vector3 pos5sec;
    /// <summary>
    /// Adds 0.2 each time ten seconds pass since time, which Start sets to 0 and ShopUI sets to the
    /// current time. Example: starting from 2.6, speed reaches 3.2 after 30 seconds.
    /// </summary>
    public void ChangeSpeed() {

        if (Time.time - time >= 10) {
            i++;
            speed = speed+0.2f;
            time = Time.time;
        }
    }
    private int i = 1;
    /// <summary>
    /// Runs every physics step, with rotation growing by rotationSpeed each step. The exact object
    /// name picks the axis: dice, pyramid and Poker chip spin about local y; bullet spins about z;
    /// Star spins about y while tilted -90 on x; names in sphericalCharacters roll about x. Any
    /// other name is left unrotated.
    /// </summary>
    public void HandleRotations()
    {
        if (gameObject.name == "dice" || gameObject.name == "pyramid" || gameObject.name == "Poker chip") {
            transform.localEulerAngles = new Vector3(0, rotation, 0);
            rotation+=rotationSpeed;
        }
        else if (gameObject.name == "bullet") {
            Debug.Log("Bullet is rotating");
            transform.eulerAngles = new Vector3(0, 0, rotation);
            rotation += rotationSpeed;
        }
        else if (gameObject.name == "Star")
        {
            transform.eulerAngles = new Vector3(-90, rotation, 0);
            rotation += rotationSpeed;
        }
        else {
            for (int i = 0; i < sphericalCharacters.Length; i++) {
                if (gameObject.name == sphericalCharacters[i]) {
                    transform.eulerAngles = new Vector3(rotation, 0, 0);
                    rotation += rotationSpeed;
                }
            }
        }
    }
    /// <summary>
    /// Keeps two public static snapshots of the ball at height 1: pos3sec is refreshed every 1.5
    /// seconds and pos5sec every 3 seconds.
    /// </summary>
    public void UpdatePositionEverySecond() {
        if (Time.time - pos3secSavedAt >= 1.5)
        {
            pos3sec = new Vector3(transform.localPosition.x, 1, transform.localPosition.z);
            pos3secSavedAt = Time.time;
        }
        if (Time.time - pos5secSavedAt >= 3) {
            pos5sec = new Vector3(transform.localPosition.x, 1, transform.localPosition.z);
            pos5secSavedAt = Time.time;
        }
    }
}
