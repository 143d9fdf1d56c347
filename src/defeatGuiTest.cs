/*
 * The same animated defeat overlay as defeatGui, except that it reads hitTime from the player's
 * StatsTest. Nine textures cycle every 0.05 seconds, and in game the y follows hitTime. After
 * OutGame its own countdown rises at two units per second. Passing 7 broadcasts GoTime to the
 * parent's children and hides the overlay.
 */
using UnityEngine;

[System.Serializable]
public class defeatGuiTest : MonoBehaviour
{	
	public Texture[] texts;
	public int current;
	
	public float time;
	
	public bool game;
	
	public GameObject player;
	
	public float ratio;
	
	public float countDown;
	public bool counting;
	
	
	public virtual void Start () {
        print("defeatstart");
		player = GameObject.FindGameObjectWithTag("Player");
		ratio = Screen.height/320.0f;
		
		Rect inset = guiTexture.pixelInset;
		inset.width = Screen.width;
		guiTexture.pixelInset = inset;
        print("defeatend");
	}
	

	
	public virtual void Update () {
	
		if(game)
        {
			time+=Time.deltaTime;
			
			// Subtracting 0.05 instead of zeroing keeps the leftover time, but each Update
			// advances at most one frame, even after a long frame.
			if(time > 0.05f)
            {
				time -= 0.05f;
				
				current++;
				
				// current wraps from 8 to 0, so texts needs at least nine entries or the lookup
				// below throws.
				if (current > 8)
					current = 0;
			}
			
			guiTexture.texture = texts[current];
			
			StatsTest stats = (StatsTest)player.GetComponent(typeof(StatsTest));
			
			countDown = stats.hitTime;
			
			float yPos = -800*ratio +  countDown * 75 * ratio;
			
			Rect rect = guiTexture.pixelInset;
			rect.y = yPos;
			
			guiTexture.pixelInset = rect;
		}
        else if (counting)
        {
			time+=Time.deltaTime;
			
			if(time > 0.05f)
            {
				time -= 0.05f;
				
				current++;
				
				if (current > 8)
					current = 0;
			}
			
			guiTexture.texture = texts[current];
			
			if(countDown > 7)
            {
				counting = false;
				transform.parent.BroadcastMessage("GoTime", SendMessageOptions.DontRequireReceiver);
				guiTexture.enabled = false;
			}
			
			countDown+=Time.deltaTime * 2;
			
			// At countDown 5 this gives -800*ratio + 500. The 500 is not scaled by ratio.
			float yPos = -800*ratio +  (countDown - 5) * 250* ratio + 500;
			
			Rect rect = guiTexture.pixelInset;
			rect.y = yPos;
			guiTexture.pixelInset = rect;
		}
	}
	
	public virtual void InGame ()
	{
		game = true;
		guiTexture.enabled = true;
	}
	
	public virtual void QuitOut ()
	{
		counting = false;
		guiTexture.enabled = false;
	}
	
	public virtual void OutGame ()
	{
		game = false;
		counting = true;
	}
	
	public virtual void Enable ()
	{
		guiTexture.enabled = false;
	}

	public virtual void Main ()
	{
	}


}
