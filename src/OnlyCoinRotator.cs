/*
 * Spins the object about its y axis by incrementAngle degrees each frame with x held at 90, and
 * stops colliding with objects tagged Road.
 */
using UnityEngine;


public class OnlyCoinRotator : MonoBehaviour
{
	private float speed;
	private float initialZPos;
	public float incrementAngle=2f;
	public float linearSpeed=0.1f;
	
	void Awake() {
		initialZPos = transform.localPosition.z;
	}

	// Use this for initialization
	void Start() {}
	
	// Update is called once per frame
	void Update() {
		transform.eulerAngles = new Vector3(90f, speed, 0f);
		speed += incrementAngle;
		// With the default step of 2, the angle reaches 360 after 180 frames and wraps to 0.
		if(speed>=360f){
			speed=0f;
		}
	}

	void FixedUpdate() {
		
	}

	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag=="Road")
		{
			Physics.IgnoreCollision(gameObject.GetComponent<Collider>(), collision.gameObject.GetComponent<Collider>());
		}
	}

	void OnTriggerEnter(Collider other){}
}
