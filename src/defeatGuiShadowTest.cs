/*
 * Shadow layer like defeatGuiShadow, but it reads StatsTest, is scaled for a 480-pixel-tall screen
 * and does nothing until InGame sets started. After OutGame its countdown rises at four units per
 * second. Past 7, finishRed sends KillScreen to the parent, plays this object's audio, stops
 * counting and moves the main camera to z = -35.
 */
using UnityEngine;

[System.Serializable]
public class defeatGuiShadowTest : MonoBehaviour
{	
	
	public int current;
	
	public float time;
	
	public bool game;
	
	public GameObject player;
	
	public float ratio;
	
	public float countDown;
	public bool counting;
	public bool started;
	
	
	public virtual void Start () {
	
		player = GameObject.FindGameObjectWithTag("Player");
		// With 480 as the design height, a 960-pixel-tall screen gives ratio 2.
		ratio = Screen.height/480.0f;
		
		Rect inset = guiTexture.pixelInset;
		inset.width = Screen.width;
		guiTexture.pixelInset = inset;
	}
	
	public virtual void Update () {
        if (started)
        {
            if (game)
            {

                StatsTest stats = (StatsTest)player.GetComponent(typeof(StatsTest));

                countDown = stats.hitTime;

                float yPos = -4000 * ratio + countDown * 350 * ratio;

                Rect rect = guiTexture.pixelInset;
                rect.y = yPos;

                guiTexture.pixelInset = rect;
            }
            else if (counting)
            {

                // finishRed clears counting, so it runs once per OutGame. The position update
                // below still runs on that frame because this check comes first.
                if (countDown > 7)
                    finishRed();

                countDown += Time.deltaTime * 4;

                float yPos = -4000 * ratio + (countDown - 5) * 150 * ratio + 1750 * ratio;

                Rect rect = guiTexture.pixelInset;
                rect.y = yPos;
                guiTexture.pixelInset = rect;
            }
        }
	}
	
	
	public virtual void finishRed ()
	{
        print("finishRed");
        transform.parent.SendMessage("KillScreen");
        audio.Play();
		counting = false;
		Vector3 camPos = Camera.mainCamera.transform.position;
		camPos.z = -35;
		Camera.mainCamera.transform.position = camPos;
	}
	
	public virtual void InGame ()
	{
		game = true;
        started = true;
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
