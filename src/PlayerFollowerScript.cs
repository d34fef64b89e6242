using UnityEngine;

public class PlayerFollowerScript : MonoBehaviour
{
	public ShopUI _shopUI;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the target's local X and Z each frame but keeps this object's own height.
        transform.localPosition = new Vector3(_shopUI.targetForCamera.transform.localPosition.x, transform.localPosition.y , _shopUI.targetForCamera.transform.localPosition.z);
    }
}
