/*
 * Reacts to the player's collisions. Hitting an object tagged obstacle disables the movement
 * script and ends the game. Any collision near the ground layer sets the landing animator flags,
 * and groundcollide is cleared three seconds later.
 */
using UnityEngine;

public class obstaclecollision : MonoBehaviour
{
    public usegravity move;
    public bool groundcollision=false;
    public Collider playercollider;
    public LayerMask groundlayer;
    void OnCollisionEnter(Collision info){
        if(info.collider.tag=="obstacle" ){
            move.enabled=false;
            FindObjectOfType<gamemanager>().gameover();
        }
        if(isgrounded2()){
            Debug.Log("Reached here");
            FindObjectOfType<usegravity>().jumpanimator.SetBool("groundcollide", true);
            FindObjectOfType<usegravity>().jumpanimator.SetBool("spacepressed", false);
            Invoke("playeranimationoff", 3f);
        }
    }

    bool isgrounded2(){
        // Half-extents of 2 make this box much wider than the 0.6 check in usegravity.
        return Physics.CheckBox(playercollider.bounds.center, new Vector3(2f,2f,2f),Quaternion.identity, groundlayer);
    }

    void playeranimationoff(){
        FindObjectOfType<usegravity>().jumpanimator.SetBool("groundcollide", false);
    }
}
