/*
 * Menu button handlers: one loads the scene named level01, and the other quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class startscript : MonoBehaviour
{
    public void quit(){
        Debug.Log("quit");
        Application.Quit();
    }
    public void start(){
        SceneManager.LoadScene("level01");
    }
}
