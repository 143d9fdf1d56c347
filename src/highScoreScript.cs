using System;
using UnityEngine;

[Serializable]
public class highScoreScript : MonoBehaviour
{
    public int score;
    public int highscore;
    public long time;
    public long hightime;

    public void Start()
    { GameObject go = GameObject.FindGameObjectWithTag("level");
        score = PlayerPrefs.GetInt("Score", 0);
        // When the stored score beats the record, the record and the highscore field are raised.
        if (PlayerPrefs.GetInt("HighScore", 0) < score)
        {
            PlayerPrefs.SetInt("HighScore", score);
            highscore = score;
        }
        else { highscore = PlayerPrefs.GetInt("HighScore", 0); }
    }
    public void Main()
    {
    }
}
