/*
 * Button handler that forwards to the game manager's restart, which reloads the current scene.
 */
using UnityEngine;

public class restartbuttonscript : MonoBehaviour
{
    public void restartbutton(){
        FindObjectOfType<gamemanager>().restart();
    }
}
