/*
 * Builds a vertically scrolling list of achievement rows, each a panel texture paired with a
 * detail texture at the same height. Start clones the achieve prefab twice per row, gives each
 * detail its texture from achText, and swaps in panelDone for rows the Achievements component
 * marks complete. Update then re-lays every row from the shared scroll value and turns touch or
 * right-button drags into new scroll values.
 */
using UnityEngine;

public class achieveMenu : MonoBehaviour {
	
	public GameObject achieve;
	public GameObject [] panels;
	public GameObject [] details;
	public Texture [] achText;
	public Texture panelDone;
	public Texture panelNorm;
	public float ratio;
	public float scroll;
	public float startPos;
	public float startscroll;
		
	public void Start() {
		scroll = 200;
		// Layout is written in 320-pixel reference units, so a 640-pixel-high screen gives ratio
		// 2.
		ratio = Screen.height/320f;
		int temp = 0;
		// achievementsComplete, details and achText are indexed by panel index, so each needs at
		// least panels.Length entries.
		Achievements ach = GameObject.FindGameObjectWithTag("achieve").GetComponent(typeof(Achievements)) as Achievements;
		for (temp=0; temp<panels.Length; temp++) {
			panels[temp] = Instantiate(achieve, Vector3.zero, Quaternion.identity) as GameObject;
			details[temp] = Instantiate(achieve, Vector3.zero, Quaternion.identity) as GameObject;
			details[temp].guiTexture.texture = achText[temp];
			Rect detailInset = details[temp].guiTexture.pixelInset;
			// Each row sits 55 reference units below the last: with scroll 200, row 2 lands at
			// (200-110)*ratio = 90*ratio.
			detailInset.y = (scroll-temp*55)*ratio;
			details[temp].guiTexture.pixelInset = detailInset;
			Vector3 detailPos = details[temp].transform.position;
			detailPos.z = detailPos.z+1;
			details[temp].transform.position = detailPos;
			Rect panelInset = panels[temp].guiTexture.pixelInset;
			panelInset.y = (scroll-temp*55)*ratio;
			panels[temp].guiTexture.pixelInset = panelInset;
			if (ach.achievementsComplete[temp]) panels[temp].guiTexture.texture = panelDone;
		}
		
	}
	
	public void Update() {
		int temp = 0;
		for (temp=0; temp<panels.Length; temp++) {
			Rect detailInset = details[temp].guiTexture.pixelInset;
			detailInset.y = (scroll-temp*55)*ratio;
			details[temp].guiTexture.pixelInset = detailInset;
			Rect panelInset = panels[temp].guiTexture.pixelInset;
			panelInset.y = (scroll-temp*55)*ratio;
			panels[temp].guiTexture.pixelInset = panelInset;
		}
		
		Vector3 mpos = Input.mousePosition;
		bool down = false;
		bool held = false;
		//touchy
		foreach (Touch touchies in Input.touches) {
			if (touchies.phase == TouchPhase.Began) down = true;
			if (touchies.phase == TouchPhase.Moved || touchies.phase == TouchPhase.Stationary) held = true;
		}
		
		// The right mouse button stands in for a touch: pressing records the drag origin and
		// holding drags.
		if ((Input.GetMouseButtonDown(1))) down = true;
		if (Input.GetMouseButton(1)) held = true;
		
		if (down) {
			startPos = mpos.y;
			startscroll = scroll;
		}
		// Scroll is the value at press time plus how far the pointer has risen since, clamped to
		// 200..820. For example, a press at y 100 with scroll 200, then a move to y 150, gives
		// 250.
		if (held)
			scroll = Mathf.Clamp((startscroll-(startPos-mpos.y)),200,200+31*20);
		
	}
}
