/*
 * Shadow layer that moves with the defeat overlay but does not animate textures. In game its y is
 * -4000*ratio plus 350*ratio for each unit of the player's Stats.hitTime. After OutGame its own
 * countdown rises at four units per second, and it hides once that passes 7. QuitOut stops and
 * hides it; Enable only hides it.
 */
using UnityEngine;

[System.Serializable]
public class defeatGuiShadow : MonoBehaviour
{	
	
	public int current;
	
	public float time;
	
	public bool game;
	
	public GameObject player;
	
	public float ratio;
	
	public float countDown;
	public bool counting;
	
	
	public virtual void Start () {
	
		player = GameObject.FindGameObjectWithTag("Player");
		ratio = Screen.height/320.0f;
		
		Rect inset = guiTexture.pixelInset;
		inset.width = Screen.width;
		guiTexture.pixelInset = inset;
	}
	
	public virtual void Update () {
	
		if(game)
        {

			Stats stats = (Stats)player.GetComponent(typeof(Stats));
			
			countDown = stats.hitTime;
			
			float yPos = -4000*ratio +  countDown * 350 * ratio;
			
			Rect rect = guiTexture.pixelInset;
			rect.y = yPos;
			
			guiTexture.pixelInset = rect;
		}
        else if (counting)
        {
			
			if(countDown > 7)
            {
				counting = false;
				guiTexture.enabled = false;
			}
			
			countDown+=Time.deltaTime * 4;
			
			// At countDown 5 both this formula and the in-game one give -2250*ratio, so switching
			// modes there causes no jump.
			float yPos = -4000*ratio +  (countDown - 5) * 150* ratio + 1750 * ratio;
			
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
