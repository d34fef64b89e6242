/*
 * The first instance is kept as a singleton and later copies destroy themselves, while each frame
 * mutes or unmutes the attached AudioSource to match musicON, which ToggleMusic flips.
 */
using UnityEngine;

public class MusicManagerScript : MonoBehaviour
{
    public static MusicManagerScript instance = null;

    public bool musicON;

    // Use this for initialization
    void Start() {
        if (instance == null) {
            instance = this;
        }
        else {
            Destroy(gameObject);
        }
    }
    
    // Update is called once per frame
    void Update() {
        if (musicON) {
            gameObject.GetComponent<AudioSource>().mute = false;
        }
        else {
            gameObject.GetComponent<AudioSource>().mute = true;
        }
    }

    public void ToggleMusic() {
        musicON = !musicON;
    }

}
