/*
 * Keeps one copy of this object across scene loads: the first Awake claims the static slot, and
 * later copies destroy themselves.
 */
using UnityEngine;

public class GamesparksManagerScript : MonoBehaviour
{

    static GamesparksManagerScript instance = null;

    // Use this for initialization
    void Awake()
    {

        if (instance == null)
        {

            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {

            Destroy(gameObject);
        }

    }

}
