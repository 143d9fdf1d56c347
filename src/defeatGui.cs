/*
 * Animated defeat overlay that cycles nine textures every 0.05 seconds. While in game, its y
 * position follows the player's Stats.hitTime. After OutGame it keeps animating, runs its own
 * countdown at two units per second and rises faster. Once that countdown passes 7, it broadcasts
 * GoTime to its parent's children and hides. QuitOut and Enable both hide it.
 */
using UnityEngine;

[System.Serializable]
public class defeatGui : MonoBehaviour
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
		// ratio scales positions laid out for a 320-pixel-tall screen; a 640-pixel screen gives 2.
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
			
			if(time > 0.05f)
            {
				time -= 0.05f;
				
				current++;
				
				// current runs from 0 to 8, so texts needs at least nine entries or the lookup
				// below throws.
				if (current > 8)
					current = 0;
			}
			
			guiTexture.texture = texts[current];
			
			Stats stats = (Stats)player.GetComponent(typeof(Stats));
			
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
			
			// The check comes before the increment, so the hiding frame still moves the overlay
			// once more.
			if(countDown > 7)
            {
				counting = false;
				transform.parent.BroadcastMessage("GoTime", SendMessageOptions.DontRequireReceiver);
				guiTexture.enabled = false;
			}
			
			countDown+=Time.deltaTime * 2;
			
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
