/*
 * Animates an object according to its tag. A Coin spins about its vertical axis, and a Mine rolls
 * about x. Once the player enters its trigger, a Mine is released and driven along +z at
 * linearSpeed while the GameController's clickHere object is inactive.
 */
using UnityEngine;

public class CoinRotator : MonoBehaviour
{

    private float speed;
    public float incrementAngle = 2.0f;
    public float linearSpeed = 1f;
    public bool canMove;

    public GameObject sphereChild;
    public GameObject toothChild;

    private GameController gc;
    private float initialZPos;
    private bool triggered;


    void Awake()
    {
        //Get the z pos
        initialZPos = transform.localPosition.z;

        // Needs an object named exactly GameController in the scene.
        gc = GameObject.Find("GameController").GetComponent<GameController>();

    }

    void FixedUpdate(){
        //linear motion
        if (gameObject.tag == "Mine"){
            // Velocity is zeroed while the tap prompt shows, so released mines pause with the
            // game.
            if (canMove && !gc.clickHere.activeInHierarchy)
            {

                GetComponent<Rigidbody>().velocity = new Vector3(0, 0, linearSpeed);

            }
            else
            {
                GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
    }

    void Start(){

        if(gameObject.tag == "Mine"){
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().isKinematic = false;
        }
        
    }

    void Update(){

        if(gameObject.tag == "Coin"){
            transform.eulerAngles = new Vector3(90,speed, 0);
            speed+=incrementAngle;
            // At the default step of 2 per frame, the angle reaches 360 after 180 frames and wraps
            // to 0.
            if(speed >= 360){
                speed = 0;
            }
        }

        if(gameObject.tag == "Mine"){

            transform.eulerAngles = new Vector3(speed, 0, 0);
            speed+=incrementAngle;
            if(speed >= 360){
                speed = 0;
            }
        }

        
        


    }

    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == "Mine" || collision.gameObject.tag == "Coin" || collision.gameObject.tag == "Road")
        {
            // The pair is ignored from then on, so contact between these two colliders stops being
            // resolved after the first touch.
            Physics.IgnoreCollision(GetComponent<Collider>(), collision.gameObject.GetComponent<Collider>());
        }
    }

    void OnTriggerEnter(Collider other){
        if(other.gameObject.tag=="Player"){
            triggered = true;
            canMove = true;
            // Clearing all constraints lets physics move and rotate the mine freely after release.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

           
        }
        
    }
}
