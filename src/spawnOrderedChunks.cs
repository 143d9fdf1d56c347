/*
 * Lays out level chunks in array order. Start sends Go to the player, moves the speed object's z
 * to startspeed, and places chunks 0, 1 and 2 at z 0, 1000 and 2000, which leaves current at 3 and
 * distance at 3000. Update recycles chunks only after time passes 3 seconds, then resets time, so
 * the checks happen in steps of about three seconds.
 */
using UnityEngine;

public class spawnOrderedChunks : MonoBehaviour {
	public GameObject[] chunks;
	public GameObject[] currentChunks;
	public int distance;
	public float current;
	public float time;
	public float startspeed;
	
	public void Start () {
		GameObject.FindGameObjectWithTag("Player").SendMessage("Go");
		GameObject.FindGameObjectWithTag("speed").transform.position = new Vector3(GameObject.FindGameObjectWithTag("speed").transform.position.x, GameObject.FindGameObjectWithTag("speed").transform.position.y, startspeed);
		distance = 0;
		current = 0;
		currentChunks = new GameObject[3];
		for(int k = 0; k < 3; k++){
			// No modulo is used here, so chunks needs at least three entries.
			currentChunks[k] = (GameObject)Instantiate(chunks[(int)current]);
			currentChunks[k].transform.position = new Vector3(currentChunks[k].transform.position.x, currentChunks[k].transform.position.y, distance);
			current++;
			distance += 1000;
		}
	}
	
	public void Update () {
		time = time + Time.deltaTime;
		// Below 3 seconds the frame only accumulates time.
		if(time <= 3)
		{
		}
		else{
		
		Transform player = GameObject.FindGameObjectWithTag("Player").transform;

		for(int k = 0; k < 3; k++){
			// A chunk 1400 units behind the player is replaced by the next chunk in order, 1000
			// beyond the furthest; past the last chunk the order starts again from the first.
			if(currentChunks[k].transform.position.z < player.position.z - 1400){
				Destroy(currentChunks[k].gameObject);
				currentChunks[k] = (GameObject)Instantiate(chunks[(int)current % chunks.Length]);
				currentChunks[k].transform.position = new Vector3(currentChunks[k].transform.position.x, currentChunks[k].transform.position.y, distance);
				current++;
				distance += 1000;
			}
		}
		// Resetting after each check makes the next check wait another 3 seconds.
		time = 0;
		}
	}
}
