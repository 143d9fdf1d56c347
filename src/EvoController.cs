/*
 * Runs a vertical upgrade shop list of five entries plus two equip slots, and keeps a preview
 * character dressed to match. Start restores purchases and slot contents from PlayerPrefs, spawns
 * the preview and scales design coordinates (320 units tall) to screen pixels. Each Update first
 * lays out every entry from the shared scroll value and numExtended. It then reads touch or
 * right-mouse input, turns a short tap into list, buy, equip or slot actions, and turns a hold
 * into scrolling. Equip changes go to the preview by broadcast, to the slot icons and to the
 * Player object, and Save writes them back under the keys Start reads.
 */
using System;
using UnityEngine;
[Serializable]
public class EvoController : MonoBehaviour
{
	public GameObject reg;
	public Texture extended;
	public Texture small;
	/// <summary>
	/// Hit area for list taps and drags, given in 320-unit design coordinates and converted to
	/// pixels once in Start.
	/// </summary>
	public Rect view;
	public GameObject[] evos;
	public GameObject[] evoDetails;
	/// <summary>
	/// Pixel y of entry 0's inset; every other entry is placed relative to it, so changing this one
	/// value scrolls the whole list.
	/// </summary>
	public float scroll;
	public GameObject scrollbar;
	public float screenRatio;
	/// <summary>
	/// Index of the entry currently opened to its large detail view, or -1 when none is open.
	/// </summary>
	public int numExtended;
	public Texture[] smallDetails;
	public Texture[] extendedDetails;
	/// <summary>
	/// Screen position and scroll value captured when a press starts; drags move scroll by the
	/// finger's vertical offset from startpos.
	/// </summary>
	public Vector2 startpos;
	public float scrollpos;
	public float holdTime;
	/// <summary>
	/// True while the current press has stayed within 10 design units of where it began; only such
	/// presses count as taps on release.
	/// </summary>
	public bool click;
	public Texture empty;
	public GameObject equipbuy;
	public GameObject cost;
	public Texture equipText;
	public Texture buyText;
	public Texture equipTextdown;
	public Texture buyTextdown;
	public int[] costAmounts;
	public Texture[] costTexts;
	public bool[] bought;
	/// <summary>
	/// Slot (1 or 2) picked first by tapping an icon, waiting for an entry's equip button; 0 means
	/// none, and select - 1 indexes equips and icons.
	/// </summary>
	public int select;
	/// <summary>
	/// Entry picked first via its equip button, stored as index + 1 so that 0 can mean none; the
	/// next icon tap equips selection - 1 into that slot.
	/// </summary>
	public int selection;
	public GameObject[] icons;
	/// <summary>
	/// Entry index held in each of the two slots; 5 is the default read when nothing was saved.
	/// </summary>
	public int[] equips;
	public GameObject[] chars;
	public GameObject character;
	public bool disable;
	public AudioClip brokeAudio;
	public virtual void Start (){
		// Spawns the preview of the saved character at a fixed world position, turned to 80
		// degrees about y.
		GameObject go = (GameObject)(GameObject.Instantiate(chars[PlayerPrefs.GetInt("character")], new Vector3(9980,0,63), Quaternion.identity));
		Vector3 euler = go.transform.eulerAngles;
		euler.y = 80;
		go.transform.eulerAngles = euler;
		character = go;
		// A missing key reads as 0, so an entry counts as not bought until Save has stored 1 for
		// it.
		bought[0] = PlayerPrefs.GetInt("boughtEvo0", 0)==1;
		bought[1] = PlayerPrefs.GetInt("boughtEvo1", 0)==1;
		bought[2] = PlayerPrefs.GetInt("boughtEvo2", 0)==1;
		bought[3] = PlayerPrefs.GetInt("boughtEvo3", 0)==1;
		bought[4] = PlayerPrefs.GetInt("boughtEvo4", 0)==1;
		equips[0] = PlayerPrefs.GetInt("equipsEvo0", 5);
		equips[1] = PlayerPrefs.GetInt("equipsEvo1", 5);
		// Pushes the saved slot contents to the icons and the preview model before any input is
		// handled.
		icons[0].SendMessage("Icon", equips[0]);
		icons[1].SendMessage("Icon", equips[1]);
		character.BroadcastMessage("Equip", equips[0]);
		character.BroadcastMessage("Equip", equips[1]);
		GameObject.FindGameObjectWithTag("Player").SendMessage("SwitchChar", PlayerPrefs.GetInt("character"));
		// At 640 pixels tall the ratio is 2, so a design y of 180 becomes 360 pixels; view is
		// converted here so Update can test it against raw pixel positions.
		screenRatio = ((float)Screen.height)/320;
		view.x = view.x*screenRatio;
		view.y = view.y*screenRatio;
		view.height = view.height*screenRatio;
		view.width = view.width*screenRatio;
		numExtended = -1;
		GameObject.FindGameObjectWithTag("Player").SendMessage("EquipAll", equips);
		// Starts the list at the low end of its scroll range, 180 design units.
		scroll = 180*screenRatio;
	}
	public virtual void Update (){
		if (!disable)
		{
			int i;
			Rect inset;
			// Maps scroll to the scrollbar thumb; with an entry open the range is 180 to 470
			// design units, otherwise 180 to 360. Example with none open: scroll/ratio 180 puts
			// the thumb at 245, and 360 gives 245 - 185 = 60.
			if (numExtended >= 0)
			{
				inset = scrollbar.guiTexture.pixelInset;
				inset.y = (245-((185*(scroll/screenRatio-180))/290))*screenRatio;
				scrollbar.guiTexture.pixelInset = inset;
			}
			else
			{
				inset = scrollbar.guiTexture.pixelInset;
				inset.y = (245-((185*(scroll/screenRatio-180))/180))*screenRatio;
				scrollbar.guiTexture.pixelInset = inset;
			}
			// Lays entries out top to bottom from entry 0: a collapsed entry is 60 units tall and
			// sits 70 below the one before; an open entry is 180 tall and sits 185 below. Insets
			// are rebuilt from scroll every frame.
			i = 0;
			while (i<5)
			{
				// Collapsed entry after the first: chained to the previous entry's y, with its
				// small detail strip 7 units above its bottom edge.
				if (i>0 && i!=numExtended)
				{
					inset = evos[i].guiTexture.pixelInset;
					inset.y = evos[i-1].guiTexture.pixelInset.y-(70*screenRatio);
					evos[i].guiTexture.pixelInset = inset;
					inset = evos[i].guiTexture.pixelInset;
					inset.height = 60f*screenRatio;
					evos[i].guiTexture.pixelInset = inset;
					evos[i].guiTexture.texture = small;
					evoDetails[i].guiTexture.texture = smallDetails[i];
					inset = evoDetails[i].guiTexture.pixelInset;
					inset.y = evos[i].guiTexture.pixelInset.y+(7*screenRatio);
					evoDetails[i].guiTexture.pixelInset = inset;
				}
				else if (i==0 && i!=numExtended)
				{
					// A collapsed first entry anchors directly at scroll.
					inset = evos[i].guiTexture.pixelInset;
					inset.y = scroll;
					evos[i].guiTexture.pixelInset = inset;
					inset = evos[i].guiTexture.pixelInset;
					inset.height = 60f*screenRatio;
					evos[i].guiTexture.pixelInset = inset;
					evos[i].guiTexture.texture = small;
					evoDetails[i].guiTexture.texture = smallDetails[i];
					inset = evoDetails[i].guiTexture.pixelInset;
					inset.y = evos[i].guiTexture.pixelInset.y+(7*screenRatio);
					evoDetails[i].guiTexture.pixelInset = inset;
				}
				else if (i>0 && i==numExtended)
				{
					// Open entry takes its large detail texture, blanks its small strip, and
					// carries the equip/buy button and cost label 10 units above its bottom edge,
					// so those widgets follow whichever entry is open.
					inset = evos[i].guiTexture.pixelInset;
					inset.y = evos[i-1].guiTexture.pixelInset.y-(185*screenRatio);
					evos[i].guiTexture.pixelInset = inset;
					evoDetails[i].guiTexture.texture = empty;
					inset = evoDetails[i].guiTexture.pixelInset;
					inset.y = evos[i].guiTexture.pixelInset.y+(122*screenRatio);
					evoDetails[i].guiTexture.pixelInset = inset;
					inset = evos[i].guiTexture.pixelInset;
					inset.height = 180f*screenRatio;
					evos[i].guiTexture.pixelInset = inset;
					evos[i].guiTexture.texture = extendedDetails[i];
					inset = equipbuy.guiTexture.pixelInset;
					inset.y = evos[i].guiTexture.pixelInset.y+(10*screenRatio);
					equipbuy.guiTexture.pixelInset = inset;
					inset = cost.guiTexture.pixelInset;
					inset.y = evos[i].guiTexture.pixelInset.y+(10*screenRatio);
					cost.guiTexture.pixelInset = inset;
				}
				else if (i==0 && i==numExtended)
				{
					// An open first entry drops 100 units below scroll to make room for its
					// 180-unit height.
					inset = evos[i].guiTexture.pixelInset;
					inset.y = scroll-(100*screenRatio);
					evos[i].guiTexture.pixelInset = inset;
					evoDetails[i].guiTexture.texture = empty;
					inset = evoDetails[i].guiTexture.pixelInset;
					inset.y = evos[i].guiTexture.pixelInset.y+(122*screenRatio);
					evoDetails[i].guiTexture.pixelInset = inset;
					inset = evos[i].guiTexture.pixelInset;
					inset.height = 180f*screenRatio;
					evos[i].guiTexture.pixelInset = inset;
					evos[i].guiTexture.texture = extendedDetails[i];
					inset = equipbuy.guiTexture.pixelInset;
					inset.y = evos[i].guiTexture.pixelInset.y+(10*screenRatio);
					equipbuy.guiTexture.pixelInset = inset;
					inset = cost.guiTexture.pixelInset;
					inset.y = evos[i].guiTexture.pixelInset.y+(10*screenRatio);
					cost.guiTexture.pixelInset = inset;
				}
				i+= 1;
			}
			ActivatePause pause;
			pause = (ActivatePause)(GameObject.FindGameObjectWithTag("pause").GetComponent(typeof(ActivatePause)));
			// Input merges touches and the right mouse button (index 1): a beginning touch or
			// button press is down, an ended touch or release is up, and a held or moving touch or
			// held button is still.
			Vector3 mousePosition = Input.mousePosition;
			bool isDown = false;
			bool isStill = false;
			bool isUp = false;
			int t = 0;
			Touch[] touches = Input.touches;
			int len = touches.Length;
			while (t<len)
			{
				if (touches[t].phase==TouchPhase.Began)
				{
					isDown = true;
				}
				if (touches[t].phase==TouchPhase.Ended)
				{
					isUp = true;
				}
				if (touches[t].phase==TouchPhase.Stationary || touches[t].phase==TouchPhase.Moved)
				{
					isStill = true;
				}
				t+= 1;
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
			// A new press records where it began and the scroll value at that moment; drag
			// scrolling and tap detection both measure from here.
			if (isDown)
			{
				startpos = (Vector2)mousePosition;
				scrollpos = scroll;
				holdTime = 0;
				click = true;
			}
			// Moving more than 10 design units from the start cancels the tap for the rest of this
			// press; at ratio 2 that is 20 pixels.
			if (!(Vector2.Distance(startpos,(Vector2)mousePosition)<=(10*screenRatio)))
				click = false;
			// A released tap acts on the entry under the finger when inside the list, otherwise on
			// a slot icon.
			if (click && isUp) {
				click = false;
				if (view.Contains(mousePosition)) {
					i = 0;
					while (i<5){
						// A second tap on the open entry either works its button or collapses it;
						// a tap on any other entry opens that one.
						if (evos[i].guiTexture.pixelInset.Contains(mousePosition)) {
							if (numExtended==i) {
								// The button responds only when the entry is in neither slot,
								// matching how it is hidden on opening.
								if (equipbuy.guiTexture.pixelInset.Contains(mousePosition) && equips[0]!=i && equips[1]!=i) {
									if (bought[i]) {
										// With no slot chosen yet, remembers this entry and
										// highlights both icons so the next icon tap picks the
										// slot; otherwise puts it into the slot chosen earlier.
										if (select==0) {
											selection = i + 1;
											icons[0].SendMessage("Highlight");
											icons[1].SendMessage("Highlight");
										} else {
											// The slot's old piece is unequipped before the new
											// one is equipped, so the preview drops it first.
											character.BroadcastMessage("Unequip", equips[select - 1]);
											character.BroadcastMessage("Equip", i);
											icons[select - 1].SendMessage("Icon", i);
											equips[select - 1] = i;
											equipbuy.guiTexture.enabled = false;
											GameObject.FindGameObjectWithTag("Player").SendMessage("EquipAll", equips);
											select = 0;
											Save();
										}
									} else {
										// Buying needs at least the entry's price in gems; on
										// success the button turns to equip and the cost label
										// hides, but nothing is equipped until the next tap.
										if (pause.totalgems>=costAmounts[i]) {
											GameObject.FindGameObjectWithTag("pause").SendMessage("RemoveGems", costAmounts[i]);
											bought[i] = true;
											equipbuy.guiTexture.texture = equipText;
											cost.guiTexture.enabled = false;
											Save();
										} else {
											print("you broke bitch");
											click = false;
										}
									}
								} else {
									// Collapsing shortens the list, so scroll is pulled back into
									// the collapsed range (at most 360 units) and the entry's
									// widgets are hidden.
									numExtended = -1;
									scroll = Mathf.Clamp(scroll, 180*screenRatio, 360*screenRatio);
									equipbuy.guiTexture.enabled = false;
									cost.guiTexture.enabled = false;
								}
							} else {
								numExtended = i;
								// Opening entry i scrolls to a spot derived from its index; i = 2
								// gives 140 + 190 = 330 design units.
								scroll = ((i*70)+190)*screenRatio;
								// The button is hidden for an entry that already fills a slot; its
								// texture and the cost label depend on whether the entry is
								// bought.
								if (equips[0]!=i && equips[1]!=i) {
									equipbuy.guiTexture.enabled = true;
								} else {
									equipbuy.guiTexture.enabled = false;
								}
								if (bought[i]) {
									equipbuy.guiTexture.texture = equipText;
									cost.guiTexture.enabled = false;
								} else {
									equipbuy.guiTexture.texture = buyText;
									cost.guiTexture.enabled = true;
									cost.guiTexture.texture = costTexts[i];
								}
							}
						}
						i+= 1;
					}
				} else if (icons[0].guiTexture.pixelInset.Contains(mousePosition)) {
					// With no entry pending, marks slot 1 as chosen; with one pending, equips
					// selection - 1 here and sends Regular to the other icon to drop its
					// highlight.
					if (selection==0) {
						select = 1;
						icons[0].SendMessage("Highlight");
					} else {
						character.BroadcastMessage("Unequip", equips[0]);
						character.BroadcastMessage("Equip", selection - 1);
						icons[0].SendMessage("Icon", selection - 1);
						icons[1].SendMessage("Regular");
						equips[0] = selection - 1;
						equipbuy.guiTexture.enabled = false;
						GameObject.FindGameObjectWithTag("Player").SendMessage("EquipAll", equips);
						selection = 0;
						Save();
					}
				} else if (icons[1].guiTexture.pixelInset.Contains(mousePosition)) {
					if (selection==0) {
						select = 2;
						icons[1].SendMessage("Highlight");
					} else {
						character.BroadcastMessage("Unequip", equips[1]);
						character.BroadcastMessage("Equip", selection - 1);
						equips[1] = selection - 1;
						icons[1].SendMessage("Icon", selection - 1);
						icons[0].SendMessage("Regular");
						selection = 0;
						equipbuy.guiTexture.enabled = false;
						GameObject.FindGameObjectWithTag("Player").SendMessage("EquipAll", equips);
						Save();
					}
				}
			}
			// A hold inside the list drags it by the vertical finger offset from the press start,
			// clamped to 180..470 design units with an entry open, else 180..360; starting at 400
			// px and dragging up 50 px gives 450 px.
			if (view.Contains(mousePosition)) {
				if (isStill) {
					if (numExtended>=0) {
						scroll = Mathf.Clamp(scrollpos + (mousePosition.y - startpos.y), 180*screenRatio, 470*screenRatio);
					} else {
						scroll = Mathf.Clamp(scrollpos + (mousePosition.y - startpos.y), 180*screenRatio, 360*screenRatio);
					}
					i = 0;
					while (i<5)
					{
						// For the open entry, shows the pressed texture while the finger is on the
						// button and the press is still a tap, else the normal one; the height is
						// a third of the texture's pixel height times screenRatio.
						if (numExtended==i)
						{
							if (equipbuy.guiTexture.pixelInset.Contains(mousePosition) && click)
							{
								if (bought[i])
								{
									equipbuy.guiTexture.texture = equipTextdown;
									inset = equipbuy.guiTexture.pixelInset;
									inset.height = (equipTextdown.height)*screenRatio/3;
									equipbuy.guiTexture.pixelInset = inset;
								}
								else
								{
									equipbuy.guiTexture.texture = buyTextdown;
									inset = equipbuy.guiTexture.pixelInset;
									inset.height = (buyTextdown.height)*screenRatio/3;
									equipbuy.guiTexture.pixelInset = inset;
								}
							}
							else if (bought[i])
							{
								equipbuy.guiTexture.texture = equipText;
								inset = equipbuy.guiTexture.pixelInset;
								inset.height = (equipText.height)*screenRatio/3;
								equipbuy.guiTexture.pixelInset = inset;
							}
							else
							{
								equipbuy.guiTexture.texture = buyText;
								inset = equipbuy.guiTexture.pixelInset;
								inset.height = (buyText.height)*screenRatio/3;
								equipbuy.guiTexture.pixelInset = inset;
							}
						}
						i+= 1;
					}
				}
			}
		}
	}
	/// <summary>
	/// While disabled, Update skips layout and input entirely until Enable.
	/// </summary>
	public virtual void Disable (){
		disable = true;
	}
	public virtual void Enable (){
		disable = false;
	}
	/// <summary>
	/// Writes purchase flags as 1 or 0 and both slots under the keys Start reads; called after each
	/// buy or equip.
	/// </summary>
	public virtual void Save (){
		PlayerPrefs.SetInt("boughtEvo0", !bought[0] ? 0 : 1);
		PlayerPrefs.SetInt("boughtEvo1", !bought[1] ? 0 : 1);
		PlayerPrefs.SetInt("boughtEvo2", !bought[2] ? 0 : 1);
		PlayerPrefs.SetInt("boughtEvo3", !bought[3] ? 0 : 1);
		PlayerPrefs.SetInt("boughtEvo4", !bought[4] ? 0 : 1);
		PlayerPrefs.SetInt("equipsEvo0", equips[0]);
		PlayerPrefs.SetInt("equipsEvo1", equips[1]);
	}
	/// <summary>
	/// Replaces the preview with character charIndex at the same place and angle, reapplies both
	/// slots to it and tells the Player; the index is saved for the next Start.
	/// </summary>
	public virtual void SelectChar (int charIndex){
		PlayerPrefs.SetInt("character", charIndex);
		Destroy(character);
		GameObject go = (GameObject)(GameObject.Instantiate(chars[charIndex], new Vector3(9980,0,63), Quaternion.identity));
		Vector3 euler = go.transform.eulerAngles;
		euler.y = 80;
		go.transform.eulerAngles = euler;
		character = go;
		character.BroadcastMessage("Equip", equips[0]);
		character.BroadcastMessage("Equip", equips[1]);
		GameObject.FindGameObjectWithTag("Player").SendMessage("SwitchChar", charIndex);
	}
}
