/*
 * Start leaves distance at 2000, from -1000 plus three steps of 1000, and allocates three empty
 * chunk slots.
 */
using UnityEngine;

public class spawnChunks : MonoBehaviour {
	public GameObject[] chunks;
	public GameObject[] currentChunks;
	public int distance;
	public double max;
	public double time;

	public bool paused;
	public Transform player;
	
	public void Start () {
		distance = -1000;
		currentChunks = new GameObject[3];
		for(int k = 0; k < 3; k++){
			distance += 1000;
		}
	}
}
