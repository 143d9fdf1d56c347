/*
 * Drives a horizontal upgrade carousel of shopFloat entries with one entry in focus, a
 * buy/equip/unequip button and two equip slots. Start restores purchases and slots from
 * PlayerPrefs and gives each entry its height. Each Update moves the shared scrollPos (following
 * the finger while held, then coasting and snapping to the focused entry) and pushes it to every
 * entry. A short tap on the button buys or toggles equip, and a tap on a slot icon completes a
 * pending slot choice. Focus recomputes the focused entry from scrollPos and refreshes title,
 * description and button; every release saves.
 */
using System;
using UnityEngine;
[Serializable]
public class EvoControllerTest : MonoBehaviour
{
	public shopFloat[] evos;
	public float scrollGoal;
	public float scrollPos;
	public float scrollRate;
	public float startScrollPos;
	public Vector2 startpos;
	public float prevPos;
	public float holdTime;
	public bool click;
	public float progress;
	public Texture empty;
	public GameObject equipbuy;
	public int[] costAmounts;
	public GUITexture[] costs;
	public bool[] bought;
	public int select;
	public bool selection;
	public GameObject[] icons;
	public int[] equips;
	public bool disable;
	public GameObject grey;
	public AudioSource cantBuyAudio;
	public AudioSource boughtAudio;
	public AudioSource equipAudio;
	public AudioSource unequipAudio;
	public float[] EvoPosits;
	public float[] scales;
	public float[] goals;
	public int focus;
	public string[] descs;
	public GUIText desc;
	public GUITexture[] shads;
	public GUITexture title;
	public Texture[] titles;
	public Texture equip;
	public Texture buy;
	public Texture unequip;
	public Texture equipClick;
	public Texture buyClick;
	public Texture unequipClick;
	public ActivatePauseTest money;
	public GUIText cash;
	public DynamicAchievements dyn;
	public float ratio;
	public Vector2 holdVect;
	public float evoSize;
	public bool holding;
	public float delt;
	public float dif;
	public virtual void Start ()
	{
		// Scale from a 768-unit design width; evoSize, one entry's scaled width, is the spacing
		// between neighbouring entries.
		ratio = ((float)Screen.width)/768;
		evoSize = evos[0].guiTexture.texture.width*ratio;
		// Puts each entry's centre 547 design units up a 604-unit layout that is centred
		// vertically on the screen.
		float height = ((547*ratio)+((Screen.height-(604*ratio))/2))-(evoSize/2);
		(GameObject.FindGameObjectWithTag("title").GetComponent(typeof(TitleScreenController)) as TitleScreenController).MenuUnloading();
		dyn = (DynamicAchievements)(GameObject.FindGameObjectWithTag("dynAch").GetComponent(typeof(DynamicAchievements)));
		int i;
		i = 0;
		while (i<bought.Length)
		{
			bought[i] = PlayerPrefs.GetInt("boughtEvo" + i, 0)==1;
			if (bought[i])
			{
				evos[i].Bought();
			}
			evos[i].SetHeight(height);
			i+= 1;
		}
		equips[0] = PlayerPrefs.GetInt("equipsEvo0", 5);
		equips[1] = PlayerPrefs.GetInt("equipsEvo1", 5);
		icons[0].SendMessage("Icon", equips[0]);
		icons[1].SendMessage("Icon", equips[1]);
		money = (ActivatePauseTest)(GameObject.FindGameObjectWithTag("pause").GetComponent(typeof(ActivatePauseTest)));
		Focus();
		Rect titleInset = title.pixelInset;
		titleInset.y = adjY(155);
		title.pixelInset = titleInset;
	}
	public virtual void Update (){
		if (disable) return;
		// Frame time is clamped to between about 1/60 and 1/15 second, bounding the decay and
		// easing steps below.
		delt = Mathf.Clamp(Time.deltaTime, 0.0166f, 0.06667f);
		cash.text = money.totalgems + "";
		// While held, scrollPos follows the drag directly, kept between -5 evoSize and +evoSize.
		if (holding) {
			scrollGoal = Mathf.Clamp(scrollGoal, -evoSize * 5, evoSize);
			scrollPos = scrollGoal;
		} else {
			dif = scrollGoal - scrollPos;
			// After release, fast motion coasts: the rate shrinks by (1 - 5 delt) each frame, and
			// again while scrollPos is above 0 or below -772. At delt 0.02 that is 0.9, or 0.81
			// out of range.
			if (!(Mathf.Abs(scrollRate)<=3)) {
				scrollRate*= (1-delt*5);
				if (scrollPos>0 || !(scrollPos>=-772)) scrollRate*= (1-delt*5);
				scrollPos+= scrollRate;
			} else {
				// Once slow, eases toward scrollGoal by at least 10 pixels per frame but never
				// past it; dif 100 at delt 0.02 gives max(10, 2) = 10.
				if (dif != 0) {
					scrollPos+= (Mathf.Min(Mathf.Max(10f, Mathf.Abs(dif*delt)), Mathf.Abs(dif))) * (dif / Mathf.Abs(dif));
				}
			}
		}
		foreach (shopFloat evo in evos)
		{
			evo.SetPos(scrollPos);
		}
		scrollPos = Mathf.Clamp(scrollPos, -evoSize * 5, evoSize);
		Vector3 mousePosition = Input.mousePosition;
		bool isDown = false;
		bool isStill = false;
		bool isUp = false;
		int i = 0;
		Touch[] touches = Input.touches;
		int len = touches.Length;
		while (i<len)
		{
			if (touches[i].phase==TouchPhase.Began)
			{
				isDown = true;
			}
			if (touches[i].phase==TouchPhase.Ended)
			{
				isUp = true;
			}
			if (touches[i].phase==TouchPhase.Stationary || touches[i].phase==TouchPhase.Moved)
			{
				isStill = true;
			}
			i+= 1;
		}
		if (Input.GetMouseButtonDown(1))
		{
			isDown = true;
		}
		if (Input.GetMouseButton(1))
		{
			isStill = true;
		}
		if (Input.GetMouseButtonUp(1))
		{
			isUp = true;
		}
		if (isDown)
		{
			startpos = (Vector2)mousePosition;
			startScrollPos = scrollPos;
			prevPos = mousePosition.x;
			holdTime = 0;
			click = true;
			holding = true;
		}
		// Past 10 design units of movement while held, the press becomes a drag: the tap is
		// cancelled and scrollGoal follows the horizontal offset.
		if (!(Vector2.Distance(startpos,(Vector2)mousePosition)<=(10*ratio)))
		{
			if (isStill) {
				click = false;
				scrollGoal = startScrollPos - startpos.x + mousePosition.x;
				prevPos = mousePosition.x;
			}
		}
		if (isUp) {
			// Release speed is the horizontal distance from the last recorded drag position,
			// scaled by 0.01 / delt.
			scrollRate = (mousePosition.x - prevPos) * 0.01f / delt;
			// A tap that began and ended on the button buys an unbought entry, else toggles its
			// equip; the else pairs with the innermost if.
			if (click) if (equipbuy.guiTexture.pixelInset.Contains(startpos)) if (equipbuy.guiTexture.pixelInset.Contains(mousePosition)) if (!bought[focus]) Purchase();
				else Equip();
			// Only while a slot choice is pending does tapping a slot icon put the focused entry
			// there and hide the grey overlay.
			if (click && selection) if (icons[0].guiTexture.pixelInset.Contains(mousePosition)) {
				equips[0] = focus;
				icons[0].SendMessage("Icon", equips[0]);
				grey.guiTexture.enabled = false;
				selection = false;
				equipAudio.Play();
			} else if (icons[1].guiTexture.pixelInset.Contains(mousePosition)) {
				equips[1] = focus;
				icons[1].SendMessage("Icon", equips[1]);
				grey.guiTexture.enabled = false;
				selection = false;
				equipAudio.Play();
			}
			holding = false;
			Save();
		}
		Focus();
	}
	public virtual void Purchase (){
		if (money.totalgems>=costAmounts[focus]) {
			money.RemoveGems(costAmounts[focus]);
			bought[focus] = true;
			// IndexOf finding no false means every upgrade is now bought.
			if (Array.IndexOf(bought, false) == -1) money.achs.EveryUpgrade();
			costs[focus].enabled = false;
			// A fresh purchase is equipped at once through the same toggle as the button.
			Equip();
			dyn.SpendGems(Convert.ToSingle(costAmounts[focus]));
			boughtAudio.Play();
		} else {
			cantBuyAudio.Play();
		}
	}
	/// <summary>
	/// Clears the focused entry to 5 from whichever slot holds it, else fills the first slot
	/// holding 5, else with both full waits for a slot tap.
	/// </summary>
	public virtual void Equip (){
		if (equips[0]==focus) {
			equips[0] = 5;
			icons[0].SendMessage("Icon", equips[0]);
			unequipAudio.Play();
		} else if (equips[1]==focus) {
			equips[1] = 5;
			icons[1].SendMessage("Icon", equips[1]);
			unequipAudio.Play();
		} else if (equips[0]==5) {
			equips[0] = focus;
			icons[0].SendMessage("Icon", equips[0]);
			equipAudio.Play();
		} else if (equips[1]==5) {
			equips[1] = focus;
			icons[1].SendMessage("Icon", equips[1]);
			equipAudio.Play();
		} else {
			Select();
		}
		Focus();
	}
	public virtual void Select (){
		selection = true;
		grey.guiTexture.enabled = true;
	}
	public virtual void Disable (){
		disable = true;
	}
	public virtual void FindFocus (){
		// With evoSize 200, scrollPos -350 gives |-450/200| = 2.25, so focus 2, capped at the last
		// entry; when not held, scrollGoal becomes -400 and the list snaps there.
		focus = (int)Mathf.Abs((scrollPos - (evoSize/2))/evoSize);
		focus = Mathf.Min(evos.Length - 1, focus);
		if (!holding) scrollGoal = -focus * evoSize;
	}
	public virtual void Focus (){
		FindFocus();
		desc.text = descs[focus];
		title.texture = titles[focus];
		Rect inset = title.pixelInset;
		inset.width = titles[focus].width * ratio;
		title.pixelInset = inset;
		inset = title.pixelInset;
		inset.height = titles[focus].height * ratio;
		title.pixelInset = inset;
		inset = title.pixelInset;
		inset.x = (Screen.width/2)-((titles[focus].width/2f)*ratio);
		title.pixelInset = inset;
		// Entries 1 and 3 place the title at 347 design units instead of 360.
		if (focus==3 || focus==1) {
			inset = title.pixelInset;
			inset.y = 347*ratio;
			title.pixelInset = inset;
		} else {
			inset = title.pixelInset;
			inset.y = 360*ratio;
			title.pixelInset = inset;
		}
		// The button reads buy when not bought, unequip when the entry fills a slot, else equip.
		if (bought[focus]) {
			equipbuy.guiTexture.texture = equip;
			if (equips[0]==focus || equips[1]==focus) equipbuy.guiTexture.texture = unequip;
		} else {
			equipbuy.guiTexture.texture = buy;
		}
	}
	public virtual void Enable (){
		disable = false;
	}
	public virtual void Save (){
		PlayerPrefs.SetInt("boughtEvo0", !bought[0] ? 0 : 1);
		PlayerPrefs.SetInt("boughtEvo1", !bought[1] ? 0 : 1);
		PlayerPrefs.SetInt("boughtEvo2", !bought[2] ? 0 : 1);
		PlayerPrefs.SetInt("boughtEvo3", !bought[3] ? 0 : 1);
		PlayerPrefs.SetInt("boughtEvo4", !bought[4] ? 0 : 1);
		PlayerPrefs.SetInt("equipsEvo0", equips[0]);
		PlayerPrefs.SetInt("equipsEvo1", equips[1]);
	}
	public virtual void SelectChar (int charIndex){
		PlayerPrefs.SetInt("character", charIndex);
	}
	/// <summary>
	/// adjX measures design x from the screen centre, while adjY only scales from the bottom edge.
	/// </summary>
	public virtual float adjX (float designX){
		return (Screen.width/2)+(designX*ratio);
	}
	public virtual float adjY (float designY){
		return designY*ratio;
	}
}
