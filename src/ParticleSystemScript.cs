using UnityEngine;

public class ParticleSystemScript : MonoBehaviour
{
	public ShopUI _shop;


    private float xPos;
	private float zPos;
    // Start is called before the first frame update
    void Start()
    {
		// The target's X and Z are read once in Start, so the effect stays pinned there and only
		// keeps its own height.
		xPos=_shop.targetForCamera.position.x;
		zPos=_shop.targetForCamera.position.z;
    }

    // Update is called once per frame
    void Update()
    {
		if(GameController.isDead)
		{
			// Reveals the first child once the player is dead; it is never hidden again here.
			transform.GetChild(0).gameObject.SetActive(true);
		}
		transform.position = new Vector3(xPos,transform.position.y,zPos);
    }
}
