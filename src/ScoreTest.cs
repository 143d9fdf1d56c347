/*
 * Caches the StatsTest component from the "Player"-tagged object at start. While inGame, it shows
 * the score as text prefixed with an underscore, and InGame and OutGame show and hide the text.
 */
using UnityEngine;

public class ScoreTest : MonoBehaviour
{
	public GameObject[] nums;
	public Texture[] textures;
	public bool inGame;
	public Texture blank;
	public StatsTest stats;
	
	public void Start(){
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		
		stats =(StatsTest) player.GetComponent(typeof(StatsTest));
	}
	
	public void Update(){
		if (inGame) {
			// For example, a score of 250 displays "_250".
			guiText.text = "_" + stats.score;
		}
	}
	
	public void InGame(){
		inGame = true;
		guiText.enabled = true;
	}
	
	public void OutGame(){
		inGame = false;
		guiText.enabled = false;
	}
}
