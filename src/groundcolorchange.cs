/*
 * Each time the player's floored z reaches a new multiple of 100, plays one of four ground color
 * animations chosen at random.
 */
using UnityEngine;

public class groundcolorchange : MonoBehaviour
{
    public Animator groundcolorchangeanim;
    public Transform player;
    public double oldpos=-1;
    // Start is called before the first frame update
    void Start()
    {
    }
    void Update()
    {
        // oldpos keeps the floored value that last fired, so at z 200.4 and then 200.9 only the
        // first frame plays an animation.
        if(System.Math.Floor (player.position.z)%100==0 && oldpos!=System.Math.Floor (player.position.z)){
            oldpos=System.Math.Floor (player.position.z);
            randomanim();
        }
    }

    void randomanim(){
        int rand = Random.Range(1,5);
        if(rand==1){
            groundcolorchangeanim.Play("groundtogreen");
        }
        if(rand==2){
            groundcolorchangeanim.Play("groundtoyellow");
        }
        if(rand==3){
            groundcolorchangeanim.Play("groundtoorange");
        }
        if(rand==4){
            groundcolorchangeanim.Play("groundtopink");
        }
    }
}
