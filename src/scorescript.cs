/*
 * Shows the player's z, rounded to a whole number, as the score. Once a win or loss is recorded,
 * the score freezes after one final update.
 */
using UnityEngine;
using UnityEngine.UI;

public class scorescript : MonoBehaviour
{
    public Transform player;
    public Text scoretext;
    public bool scoretobefinalized;
    // Update is called once per frame
    void Update()
    {
        if(scoretobefinalized==false){
        scoretext.text = player.position.z.ToString("0");
        }

        if(FindObjectOfType<gamemanager>().winbool==true || FindObjectOfType<gamemanager>().overbool==true){
            scoretobefinalized=true;
        }
    }
}
