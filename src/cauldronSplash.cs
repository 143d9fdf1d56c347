/*
 * CollisionDetected shows the texture and gives it an upward speed of 2.5 screen heights. Update
 * drains that speed fast while it is positive and slowly once it turns negative, moving the inset,
 * until the texture drops below the screen.
 */
using UnityEngine;

[System.Serializable]
public class cauldronSplash : MonoBehaviour
{	
	public bool paused;
	public bool alive;
	public float amount;
	
	
	public virtual void Update () 
    {
		if(!paused && alive)
        {
			if(amount > 0)
				amount -= Time.deltaTime * Screen.height * 15;
			else
				amount -= Time.deltaTime * Screen.height;
			
			Rect inset = guiTexture.pixelInset;
			inset.y += amount * Time.deltaTime;
			guiTexture.pixelInset = inset;
		}
		
		if(guiTexture.pixelInset.yMax < -Screen.height)
			alive = false;
	}
	
	public virtual void CollisionDetected ()
	{
		guiTexture.enabled = true;
		alive = true;
		amount = Screen.height * 2.5f;
	}

	public virtual void Main ()
	{
	}

}
