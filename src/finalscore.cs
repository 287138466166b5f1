/*
 * Every frame copies the live score text, parses it as an integer, stores it as the high score if
 * it beats the saved one, and displays the saved high score.
 */
using UnityEngine;
using UnityEngine.UI;
public class finalscore : MonoBehaviour
{
    public Text finalscoretext;
    public Text highscoretext;
    

    void Update()
    {
        finalscoretext.text=FindObjectOfType<scorescript>().scoretext.text;
        int score=System.Convert.ToInt32(finalscoretext.text);
        if(score>PlayerPrefs.GetInt("highscore")){
            PlayerPrefs.SetInt("highscore",score);
        }
        highscoretext.text="high score:-"+PlayerPrefs.GetInt("highscore").ToString("0");
    }
}
