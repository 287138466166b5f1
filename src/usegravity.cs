/*
 * Moves the player: a steady forward push, arrow-key steering, a jump on space when ground is
 * near, and game over after falling below y -2.
 */
using UnityEngine;

public class usegravity : MonoBehaviour
{
    public Rigidbody rb;
    public float ff= 400f;
    public float fs= 300f;
    public Transform player;
    public Collider playercollider;
    public LayerMask groundlayer;
    public Animator jumpanimator;
    public AudioSource poing;

    void Start(){
        rb.useGravity=true;
    }
    void Update()
    {
        // Scaling by Time.deltaTime keeps the push steady across frame rates, and VelocityChange
        // makes the steering ignore mass.
        rb.AddForce(0,0,ff*Time.deltaTime);
        if(Input.GetKey("right")){
            rb.AddForce(fs*Time.deltaTime,0,0, ForceMode.VelocityChange);
        }
        if(Input.GetKey("left")){
            rb.AddForce(-fs*Time.deltaTime,0,0, ForceMode.VelocityChange);
        }


        if(rb.position.y<-2 && FindObjectOfType<gamemanager>().winbool==false){
            FindObjectOfType<gamemanager>().gameover();
        }

        if(Input.GetKeyDown("space")){
            // The flag is set on every space press, even when the ground check fails and no jump
            // follows.
            jumpanimator.SetBool("spacepressed", true);
            if(isgrounded()){
            rb.AddForce(Vector3.up *6, ForceMode.Impulse);
            poing.enabled=true;
            Invoke("poingoff", 1f);
            }
        }
    }

    public bool isgrounded(){
        return Physics.CheckBox(playercollider.bounds.center, new Vector3(0.6f,0.6f,0.6f),Quaternion.identity, groundlayer);
    }
    void poingoff(){
        poing.enabled=false;
    }
}
