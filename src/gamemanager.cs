/*
 * Spawns randomly chosen obstacle groups ahead of the player and records whether the run was won
 * or lost. Start lays down four groups at 20-unit steps. After that, Update adds one group 100
 * units ahead each time the player's floored z reaches a new multiple of 20. won and Over each do
 * nothing once the other's flag is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class gamemanager : MonoBehaviour
{

    public GameObject wonui;
    public GameObject overui;
    public bool winbool;
    public bool overbool;
    public float delay = 5f;
    public GameObject comb1;
    public GameObject comb2;
    public GameObject comb3;
    public GameObject comb4;
    public Vector3 obstacleoffset;
    public Transform player;
    /// <summary>
    /// Holds the floored z that last triggered a spawn, so several frames spent within the same
    /// unit spawn only one group.
    /// </summary>
    private double oldplayerposz=-1;

    public Canvas startmenu;
    void Start(){
    randominstantiate(0, 20);
    randominstantiate(0, 40);
    randominstantiate(0, 60);
    randominstantiate(0, 80);
    }
    // Update is called once per frame
    void Update()
    {
        if(winbool==true){
            overui.SetActive(false);
        }
        if(overbool==true){
            wonui.SetActive(false);
        }
		double floorposz= System.Math.Floor (player.position.z);
        double obstaclegap= 20;
        // The fractional part of z is subtracted later so the group lands on a whole-number z: at
        // z 40.3 the floor is 40 and the difference 0.3, so the group spawns at 40.3 + 99.7 = 140.
        double differenceinposition= player.position.z- floorposz;

        if(floorposz%obstaclegap==0 && floorposz!=oldplayerposz){
            oldplayerposz=floorposz;
            randominstantiate(differenceinposition);
        }
    }

    void randominstantiate(double differenceinposition, double distancetoaddobstacle=100){      
        // Integer Random.Range excludes the maximum, so this yields 1 to 4, one value for each
        // prefab branch below.
        int randomcomb=Random.Range(1,5);
        distancetoaddobstacle= distancetoaddobstacle- differenceinposition;
        if(randomcomb==1){

            Instantiateprefab(comb1, distancetoaddobstacle);
        }
        if(randomcomb==2){
            Instantiateprefab(comb2, distancetoaddobstacle);
        }
        if(randomcomb==3){
            Instantiateprefab(comb3, distancetoaddobstacle);
        }
        if(randomcomb==4){

            Instantiateprefab(comb4, distancetoaddobstacle);
        }

    }

    void Instantiateprefab(GameObject prefab, double obstacledistanceadd=100){
            Vector3 obstacleposition= transform.position;
            // Only z follows the player; x and y are forced to 0, so this object's own position
            // does not affect placement.
            obstacleposition.z= player.position.z+(float)obstacledistanceadd;
            obstacleposition.x=0;
            obstacleposition.y=0;
            Instantiate(prefab,obstacleposition,Quaternion.identity);
    }

    public void Over(){
        if(winbool==false){
            overui.SetActive(true);
            overbool=true;
        }
    }

    public void gameover(){
        Over();
    }
    public void restart(){    
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);        
    }

    public void won(){
        if(overbool==false){
            wonui.SetActive(true);
            winbool=true;
        }
    }
    public void resethighscore(){
        PlayerPrefs.SetInt("highscore", 0);
    }
    public void quit(){       
            Application.Quit();
    }
}
