/*
 * Button handler that leaves the menu and tap prompt and marks a fresh, non-revived run as alive.
 */
using UnityEngine;

public class ClickHereUI : MonoBehaviour
{
    public void ClickHere() {
        GameController.isMainMenu = false;
        GameController.isClickHere = false;
        GameController.isDead = false;
        GameController.isAlive = true;
        GameController.isRevive = false;
    }
}
