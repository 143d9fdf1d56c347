using UnityEngine;

[System.Serializable]
public class defeat : MonoBehaviour
{	
	public Transform player;
	public double rate = 0;
	public float update;
	public bool paused;
	
	
	public virtual void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	
	public virtual void Update () {
		if(!paused)
        {
            
            //get player speed
			double playerRate = ((Stats)player.GetComponent(typeof(Stats))).speed;
			
			//update has a minimum time to make sure this doesn't slow the main thread
			if(update > 1)
            {
				// Wall speed is 75% of player speed, clamped to 150..200; e.g. speed 300 gives
				// 200.
				rate = Mathf.Clamp((int)(playerRate * 0.75),150,200);
				update = 0;
			}
			update += Time.deltaTime;
			
			// Never more than 200 behind the player, so even a fast runner can be caught.
			float wallZ = Mathf.Max((float)(transform.position.z + rate * Time.deltaTime), player.position.z - 200);
			Vector3 pos = transform.position;
			
			pos.z = wallZ;
			transform.position = pos;
			
			//if defeat block has caught up tell the pause script to shut down and finish the game
			if(transform.position.z >= player.position.z)
                {
				GameObject.FindGameObjectWithTag("pause").SendMessage("OutOfGame");
			}
		}
	}
	
	public virtual void Pause ()
	{
		paused = true;
	}
	
	public virtual void Resume ()
	{
		paused = false;
	}
	
	/// <summary>
	/// Pauses and parks the wall at z -300.
	/// </summary>
	public virtual void OutGame ()
	{
		Pause();
		
		Vector3 pos = transform.position;
		pos.z = -300;
		transform.position = pos;
	}
	
	

	public virtual void Main ()
	{
	}

}
