using UnityEngine;

/// <summary>
/// Plays the coin pickup sound; TouchMovement reaches it through the static instance.
/// </summary>
public class coinSound : MonoBehaviour
{
    public static coinSound instance = null;

    void Awake()
    {
        instance = this;
    }

    public void playCoinSound()
    {
        gameObject.GetComponent<AudioSource>().Play();
    }
}
