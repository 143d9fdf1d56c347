/*
 * Each frame looks up the highScoreScript component on the object tagged "score" and sets val to
 * 0.
 */
using UnityEngine;

public class Stars : MonoBehaviour
{
	public GameObject scores;
	public Texture[] textures;
	public int val;
	public int starCount;
	
	public void Start(){
		scores = GameObject.FindGameObjectWithTag("score");
	}
	
	public void Update(){
		highScoreScript highScore = (highScoreScript)scores.GetComponent(typeof(highScoreScript));
		val = 0;
	}
}
