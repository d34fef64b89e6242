/*
 * Each frame this reads the x and z of the shop's camera target and places the camera at 0.75 of
 * that x, height 7, four units behind the target. ResetCameraPosition then overrides that
 * placement while in the main menu or the S2 state. Separately, a self-restarting coroutine
 * records the player's position while the player stays alive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
	public Vector3 playerPosition;
	public ShopUI _shop;
	public TestScript _ts;

	private float xPos;
	private float zPos;
	private float xPosOld, xPosNew;
	private bool moveCam;
	private float xCamPos;
	private int aaa;
	private int moveDirection = 1;
	private float movementThreshold = 0.7f;
	public GameObject road;
	public float cameraSpeed = 1f;
    private bool firstTimeGoingTowardsRight=true;
    private float hahaha = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
		playerPosition = new Vector3(0, 1, 0);       
		StartCoroutine("saveEverySecond");
    }

    // Update is called once per frame
    void Update()
    {
		// Read fresh each frame so that both positioning methods use the current target.
		xPos=_shop.targetForCamera.position.x;
		zPos=_shop.targetForCamera.position.z-4;
		MoveCameraOld();
		ResetCameraPosition();
    }



	public void MoveCameraOld()
	{
		transform.position = new Vector3(xPos*0.75f, 7, zPos);
	}

	public IEnumerator saveEverySecond()
    {
        // The position is sampled after one second but only stored after a second wait, and only
        // if the player was alive at both checks, so the saved point lags by about a second.
        yield return new WaitForSeconds(1f);
        Vector3 pos = _shop._tm.GetComponent<Transform>().position;
        if (GameController.isAlive)
        {
            yield return new WaitForSeconds(1f);
            if (GameController.isAlive)
            {
                playerPosition = pos;
            }
        }
        // Restarts itself instead of looping, so each cycle runs as a new coroutine.
        StartCoroutine("saveEverySecond");
    }

	public void OnTriggerEnter(Collider other){
		
	}

	public void OnCollisionEnter(Collision collision) {
		
	}

	public void ResetCameraPosition(){
		// Main menu is checked first, so it wins if isS2 is also set.
		if(GameController.isMainMenu){
			transform.position = new Vector3(0,6,zPos);
		}else if(GameController.isS2){
			transform.position = new Vector3(xPos,6,zPos);
		}
	}



	public void MoveCamera2() {
		xPosNew = xPos;
		// Example: with xPosOld 0 and xPos 0.8, the gap of 0.8 passes 0.7, so the camera moves
		// right and the threshold drops to 0.1 for both directions from then on.
		if (xPosNew - xPosOld >= movementThreshold) {
			xPosOld = xPosNew;
			moveCam = true;
			moveDirection = 1;
			movementThreshold = 0.1f;
		}
		if ((xPosNew - xPosOld <= -movementThreshold))
		{
			xPosOld = xPosNew;
			moveCam = true;
			moveDirection = -1;
		}

		if (moveCam) {
			if (moveDirection == 1) {
				if (transform.position.x <= xPosOld) {
					transform.Translate(cameraSpeed, 0f, 0f);
				} else {
					moveCam = false;
				}
			} else {
				if (transform.position.x >= xPosOld) {
					transform.Translate(-cameraSpeed, 0f, 0f);
				} else {
					moveCam = false;
				}
			}
		}
		// Height is forced to 8 whatever Translate did.
		transform.position = new Vector3(transform.position.x, 8, zPos);
	}
}
