/*
 * Acts as a credits button: after Go, each frame it checks for an ended touch or a release of
 * mouse button 1 with the mouse position inside the texture's pixel rectangle. On a hit it stops
 * listening and calls CredLoad on the title screen controller. Stop turns the check off and hides
 * the texture.
 */
using UnityEngine;

[System.Serializable]
public class CreditButton : MonoBehaviour {
  public bool go;
  public TitleScreenController main;
  public virtual void Start()
  {
  }
  public virtual void Update()
  {
		if (go)
		{
            Vector3 pos = Input.mousePosition;
            
            
            
            bool tap = false;
            bool hold = false;
            bool release = false;
            
            foreach (Touch t in Input.touches)
            {
                if (t.phase == TouchPhase.Began)
                    tap = true;
                if (t.phase == TouchPhase.Ended)
                    release = true;
                if (t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved)
                    hold = true;
            }
            if (Input.GetMouseButtonDown(1))
                tap = true;
            if (Input.GetMouseButton(1))
                hold = true;
            if (Input.GetMouseButtonUp(1))
                release = true;
            
            if (guiTexture.pixelInset.Contains(pos))
            {
            }
            
            // Only a release triggers the button, and the hit test uses Input.mousePosition for
            // touches as well as for the mouse.
            if (release)
                if (guiTexture.pixelInset.Contains(pos))
                {
                    guiTexture.enabled = true;
                    Unload();
                }
		}
  }
  public virtual void Go() { go = true; }
  public virtual void Unload() { 
	go = false;main.CredLoad(); }
  public virtual void Stop() { 
	go = false; 
	guiTexture.enabled = false;}
  public virtual void Main() { }

  
}
