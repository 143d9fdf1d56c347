/*
 * Drives a pause overlay and slide-in achievement banners built from legacy GUITexture and GUIText
 * elements placed in pixel coordinates. Start caches screen-derived layout values and finds three
 * components by tag. Pause fills in and shows three achievement rows, the music and sound toggles
 * and two equipped icons, and Resume hides them again. Achieve(i) refreshes the row texts and
 * starts a per-row timer that Update advances every frame, sliding banner i into place and later
 * off again. The fade arrays are indexed by row 0–2, so each needs at least three entries.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class PauseMenu : MonoBehaviour
{
	public DynamicAchievements dynAchiev;
	public GUITexture music;
	public GUITexture sound;
	public bool musicMuted;
	public bool soundMuted;
	public ActivatePauseTest global;
	public StatsTest trippy;
	public bool paused;
	public Texture[] achIcos;
	public GUITexture ach1Ico;
	public GUITexture ach2Ico;
	public GUITexture ach3Ico;
	public GUITexture[] achStar;
	public GUITexture ach1Tick;
	public GUITexture ach2Tick;
	public GUITexture ach3Tick;
	public GUIText ach1Desc;
	public GUIText ach2Desc;
	public GUIText ach3Desc;
	public bool game;
	public GUITexture icon1;
	public GUITexture icon2;
	public Texture[] evos;
	public Texture[] stars;
	public GUITexture[] backs;
	public bool[] fadeEnabled;
	public bool[] fadeDown;
	public float[] fadeVal;
	public GUITexture line;
	public float halfScreen;
	public float halfScreenwid;
	public float adj;
	public float ratio;
	public float achDescX;
	public float achIcoX;
	public float downAmount;

	public virtual void  Start()
	{
		// Every scaled offset below is multiplied by this; a 1536-pixel-wide screen gives 2, a
		// 768-pixel one gives 1.
		ratio = Screen.width / 768.0f;
		halfScreen = Screen.height / 2.0f;
		halfScreenwid = Screen.width / 2.0f;
		// GameObject.FindGameObjectWithTag returns null when no object has the tag, so objects
		// tagged "pause", "dynAch" and "Player" must exist before Start runs.
		global = (ActivatePauseTest) GameObject.FindGameObjectWithTag("pause").GetComponent(typeof(ActivatePauseTest));
		dynAchiev = (DynamicAchievements) GameObject.FindGameObjectWithTag("dynAch").GetComponent(typeof(DynamicAchievements));
		trippy = (StatsTest) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(StatsTest));
		// Resting y of row 0's banner: screen height minus the banner texture height plus 150,
		// scaled. Example: height 1136, texture height 100, ratio 1 gives 1136 - 250 = 886.
		downAmount = Screen.height - ((backs[0].texture.height + 150) * ratio);
		// Screen.width / 2 is integer division, so an odd width loses half a pixel before the
		// scaled 180 is subtracted.
		achDescX = Screen.width / 2 - 180 * ratio;
		// The icon's half width is also integer-divided before scaling, then the icon sits a
		// further 260 scaled pixels left of centre.
		achIcoX = Screen.width / 2 - (ach1Ico.texture.width / 2) * ratio - 260 * ratio;
	}
	
	/// <summary>
	/// Each row runs the same two-phase timer. While fadeDown is set the value climbs from 0 by
	/// frame time until it reaches 2, then it falls until it reaches -4 and the row stops updating.
	/// Its elements stay enabled and keep their last position after that.
	/// </summary>
	public virtual void  Update()
	{
		if(fadeEnabled[0])
		{
			if(fadeDown[0])
			{
				fadeVal[0] += Time.deltaTime;
				// FadeDown1 is called on every frame of both phases, so the banner is repositioned
				// continuously from the current timer value.
				FadeDown1(fadeVal[0]);
				if(!(fadeVal[0] < 2))
					fadeDown[0] = false;
			}
			else
			{
				fadeVal[0] -= Time.deltaTime;
				FadeDown1(fadeVal[0]);
				if(!(fadeVal[0] > - 4))
					fadeEnabled[0] = false;
			}
		}
		if(fadeEnabled[1])
		{
			if(fadeDown[1])
			{
				fadeVal[1] += Time.deltaTime;
				FadeDown2(fadeVal[1]);
				if(!(fadeVal[1] < 2))
					fadeDown[1] = false;
			}
			else
			{
				fadeVal[1] -= Time.deltaTime;
				FadeDown2(fadeVal[1]);
				if(!(fadeVal[1] > - 4))
					fadeEnabled[1] = false;
			}
		}
		if(fadeEnabled[2])
		{
			if(fadeDown[2])
			{
				fadeVal[2] += Time.deltaTime;
				FadeDown3(fadeVal[2]);
				if(!(fadeVal[2] < 2))
					fadeDown[2] = false;
			}
			else
			{
				fadeVal[2] -= Time.deltaTime;
				FadeDown3(fadeVal[2]);
				if(!(fadeVal[2] > - 4))
					fadeEnabled[2] = false;
			}
		}
	}
	
	/// <summary>
	/// CalcAch must run before SetToPause because it sets each star's inset height, which
	/// SetToPause reads to centre the stars.
	/// </summary>
	public virtual void  MainGoals()
	{
		CalcAch();
		SetToPause();
		EnableAll();
	}
	
	public virtual void  MainGoalsOff()
	{
		DisableAll();
	}
	
	/// <summary>
	/// SendMessage with no options requires a receiver, so both toggle objects need a SettingOn
	/// method or Unity logs an error.
	/// </summary>
	public virtual void  MainSettings()
	{
		music.SendMessage("SettingOn");
		sound.SendMessage("SettingOn");
	}
	
	public virtual void  MainSettingsOff()
	{
		music.SendMessage("SettingOff");
		sound.SendMessage("SettingOff");
	}
	
	/// <summary>
	/// Does nothing unless InGame has set game. It parks all three banners at the top edge of the
	/// screen and cancels any running banner timers so they cannot move them again.
	/// </summary>
	public virtual void  Pause()
	{
		if(game)
		{
			SetInsetY(backs[0], Screen.height);
			SetInsetY(backs[1], Screen.height);
			SetInsetY(backs[2], Screen.height);
			line.enabled = false;
			guiTexture.enabled = true;
			CalcAch();
			SetToPause();
			EnableAll();
			music.enabled = true;
			sound.enabled = true;
			// Ticks mirror the completion flags at the moment of pausing; EnableAll leaves them
			// untouched.
			ach1Tick.enabled = dynAchiev.achievementsComplete[0];
			ach2Tick.enabled = dynAchiev.achievementsComplete[1];
			ach3Tick.enabled = dynAchiev.achievementsComplete[2];
			fadeEnabled[0] = false;
			fadeEnabled[1] = false;
			fadeEnabled[2] = false;
			icon1.enabled = true;
			icon2.enabled = true;
			// PlayerPrefs.GetInt returns 5 when the key is absent, so evos needs at least six
			// entries.
			icon1.texture = evos[PlayerPrefs.GetInt("equipsEvo0",5)];
			icon2.texture = evos[PlayerPrefs.GetInt("equipsEvo1",5)];
		}
	}
	
	public virtual void  InGame()
	{
		game = true;
	}
	
	public virtual void  OutGame()
	{
		// game is cleared before Resume so that Resume leaves the line hidden.
		game = false;
		Resume();
	}
	
	/// <summary>
	/// Hides every pause element except the banner backgrounds, which keep whatever y they were
	/// last given.
	/// </summary>
	public virtual void  Resume()
	{
		if(game)
			line.enabled = true;
		guiTexture.enabled = false;
		music.enabled = false;
		sound.enabled = false;
		ach1Ico.enabled = false;
		ach2Ico.enabled = false;
		ach3Ico.enabled = false;
		achStar[0].enabled = false;
		achStar[1].enabled = false;
		achStar[2].enabled = false;
		ach1Desc.enabled = false;
		ach2Desc.enabled = false;
		ach3Desc.enabled = false;
		ach1Tick.enabled = false;
		ach2Tick.enabled = false;
		ach3Tick.enabled = false;
		icon1.enabled = false;
		icon2.enabled = false;
	}
	
	/// <summary>
	/// Fills icons, star textures and description text for all three rows from the achievement
	/// component, without changing visibility.
	/// </summary>
	public virtual void  CalcAch()
	{
		int ach1id = dynAchiev.achievementTypes[0];
		int ach2id = dynAchiev.achievementTypes[1];
		int ach3id = dynAchiev.achievementTypes[2];
		// The icon is chosen by type id modulo 10. Id 23 selects achIcos[3], so non-negative ids
		// reach at most indices 0–9.
		ach1Ico.texture =  achIcos[ach1id%10];
		ach2Ico.texture =  achIcos[ach2id%10];
		ach3Ico.texture =  achIcos[ach3id%10];
		for(int i = 0; i < 3; i++)
		{
			// A star count of n selects stars[n-1], so counts start at 1.
			achStar[i].texture = stars[dynAchiev.achievementStars[i]-1];
			Rect starInset = achStar[i].pixelInset;
			starInset.height = stars[dynAchiev.achievementStars[i]-1].height * ratio;
			starInset.width = stars[dynAchiev.achievementStars[i]-1].width * ratio;
			// Centres the star horizontally on a point 270 scaled pixels right of screen centre,
			// using the width just computed.
			starInset.x = halfScreenwid + (270 * ratio) - starInset.width / 2;
			achStar[i].pixelInset = starInset;
		}
		string achieveDesc = dynAchiev.achievDescs[0];
		string[] split = null;
		// '#' marks where the floored progress goes. "Collect # coins" with progress 12.7 becomes
		// "Collect 12 coins". Only the text before the first '#' and the text between the first
		// and second '#' are kept.
		if(achieveDesc.Contains("#"))
		{
			split = achieveDesc.Split(new char[]{'#'});
			ach1Desc.text = split[0] + Mathf.FloorToInt(dynAchiev.achievementProgress[0]) + split[1];
		}
		else
		{
			ach1Desc.text = achieveDesc;
		}
		achieveDesc = dynAchiev.achievDescs[1];
		if(achieveDesc.Contains("#"))
		{
			split = achieveDesc.Split(new char[]{'#'});
			ach2Desc.text = split[0] + Mathf.FloorToInt(dynAchiev.achievementProgress[1]) + split[1];
		}
		else
		{
			ach2Desc.text = achieveDesc;
		}
		achieveDesc = dynAchiev.achievDescs[2];
		if(achieveDesc.Contains("#"))
		{
			split = achieveDesc.Split(new char[]{'#'});
			ach3Desc.text = split[0] + Mathf.FloorToInt(dynAchiev.achievementProgress[2]+0) + split[1];
		}
		else
		{
			ach3Desc.text = achieveDesc;
		}
	}
	
	/// <summary>
	/// Stacks the three rows vertically around the screen middle, about 140 scaled pixels apart.
	/// Textures are centred by subtracting half their inset height, while text offsets are used as
	/// given.
	/// </summary>
	public virtual void  SetToPause()
	{
		SetOffsetY(ach1Desc, halfScreen + 165 * ratio);
		SetOffsetY(ach2Desc, halfScreen + 25 * ratio);
		SetOffsetY(ach3Desc, halfScreen - 115 * ratio);
		SetInsetY(achStar[0], halfScreen + 140 * ratio - achStar[0].pixelInset.height / 2);
		SetInsetY(achStar[1], halfScreen - achStar[1].pixelInset.height / 2);
		SetInsetY(achStar[2], halfScreen - 160 * ratio - achStar[2].pixelInset.height / 2);
		SetInsetY(ach1Ico, halfScreen + 135 * ratio - ach1Ico.pixelInset.height / 2);
		SetInsetY(ach2Ico, halfScreen - 5 * ratio - ach2Ico.pixelInset.height / 2);
		SetInsetY(ach3Ico, halfScreen - 140 * ratio - ach3Ico.pixelInset.height / 2);
		SetInsetY(ach1Tick, halfScreen + 140 * ratio - ach1Tick.pixelInset.height / 2);
		SetInsetY(ach2Tick, halfScreen + 0 * ratio - ach2Tick.pixelInset.height / 2);
		SetInsetY(ach3Tick, halfScreen - 140 * ratio - ach3Tick.pixelInset.height / 2);
	}
	
	/// <summary>
	/// Moves the same rows higher for a victory layout and hides the ticks; x positions are left
	/// alone.
	/// </summary>
	public virtual void  SetToVict()
	{
		ach1Tick.enabled = false;
		ach2Tick.enabled = false;
		ach3Tick.enabled = false;
		SetOffsetY(ach1Desc, halfScreen + 275 * ratio);
		SetOffsetY(ach2Desc, halfScreen + 125 * ratio);
		SetOffsetY(ach3Desc, halfScreen - 25 * ratio);
		SetInsetY(achStar[0], halfScreen + 230 * ratio - achStar[0].pixelInset.height / 2);
		SetInsetY(achStar[1], halfScreen + 100 * ratio - achStar[1].pixelInset.height / 2);
		SetInsetY(achStar[2], halfScreen - 40 * ratio - achStar[2].pixelInset.height / 2);
		SetInsetY(ach1Ico, halfScreen + 235 * ratio - ach1Ico.pixelInset.height / 2);
		SetInsetY(ach2Ico, halfScreen + 95 * ratio - ach2Ico.pixelInset.height / 2);
		SetInsetY(ach3Ico, halfScreen - 45 * ratio - ach3Ico.pixelInset.height / 2);
	}
	
	/// <summary>
	/// Covers only descriptions, icons and stars; ticks are set separately from completion flags.
	/// </summary>
	public virtual void  EnableAll()
	{
		ach1Desc.enabled = true;
		ach1Ico.enabled = true;
		achStar[0].enabled = true;
		ach2Desc.enabled = true;
		ach2Ico.enabled = true;
		achStar[1].enabled = true;
		ach3Desc.enabled = true;
		ach3Ico.enabled = true;
		achStar[2].enabled = true;
	}
	
	public virtual void  DisableAll()
	{
		ach1Desc.enabled = false;
		ach1Ico.enabled = false;
		achStar[0].enabled = false;
		ach2Desc.enabled = false;
		ach2Ico.enabled = false;
		achStar[1].enabled = false;
		ach3Desc.enabled = false;
		ach3Ico.enabled = false;
		achStar[2].enabled = false;
	}
	
	/// <summary>
	/// val is a row index 0–2.
	/// </summary>
	public virtual void  DisableStar(int val)
	{
		achStar[val].enabled = false;
	}
	
	/// <summary>
	/// Slides row 0 in from the left as val grows. The shift is max(0, 0.8 - val) times three
	/// screen widths, so val 0 places it 2.4 widths left of rest and val 0.8 or more leaves it at
	/// rest. Rows 1 and 2 settle at 0.9 and 1.0, so the rows arrive one after another.
	/// </summary>
	public virtual void  Fade1(float val)
	{
		SetOffsetX(ach1Desc, achDescX - Mathf.Max(0,(1 - val - 0.2f) * halfScreenwid * 6));
		SetInsetX(ach1Ico, achIcoX - Mathf.Max(0,(1 - val - 0.2f) * halfScreenwid * 6));
		SetInsetX(achStar[0], halfScreenwid + (270 * ratio) - achStar[0].pixelInset.width  / 2 - Mathf.Max(0,(1 - val - 0.2f) * halfScreenwid * 6));
	}
	
	public virtual void  Fade2(float val)
	{
		SetOffsetX(ach2Desc, achDescX - Mathf.Max(0,(1 - val - 0.1f) * halfScreenwid * 6));
		SetInsetX(ach2Ico, achIcoX - Mathf.Max(0,(1 - val - 0.1f) * halfScreenwid * 6));
		SetInsetX(achStar[1], halfScreenwid + (270 * ratio) - achStar[1].pixelInset.width  / 2 - Mathf.Max(0,(1 - val - 0.1f) * halfScreenwid * 6));
	}
	
	public virtual void  Fade3(float val)
	{
		SetOffsetX(ach3Desc, achDescX - Mathf.Max(0,(1 - val) * halfScreenwid * 6));
		SetInsetX(ach3Ico, achIcoX - Mathf.Max(0,(1 - val) * halfScreenwid * 6));
		SetInsetX(achStar[2], halfScreenwid + (270 * ratio) - achStar[2].pixelInset.width  / 2 - Mathf.Max(0,(1 - val) * halfScreenwid * 6));
	}
	
	/// <summary>
	/// Mirror of Fade1: the same distance is added instead of subtracted, so the row moves off to
	/// the right as val falls.
	/// </summary>
	public virtual void  FadeOut1(float val)
	{
		SetOffsetX(ach1Desc, achDescX + Mathf.Max(0,(1 - val - 0.2f) * halfScreenwid * 6));
		SetInsetX(ach1Ico, achIcoX + Mathf.Max(0,(1 - val - 0.2f) * halfScreenwid * 6));
		SetInsetX(achStar[0], halfScreenwid + (270 * ratio) - achStar[0].pixelInset.width / 2 + Mathf.Max(0,(1 - val - 0.2f) * halfScreenwid * 6));
	}
	
	public virtual void  FadeOut2(float val)
	{
		SetOffsetX(ach2Desc, achDescX + Mathf.Max(0,(1 - val - 0.1f) * halfScreenwid * 6));
		SetInsetX(ach2Ico, achIcoX + Mathf.Max(0,(1 - val - 0.1f) * halfScreenwid * 6));
		SetInsetX(achStar[1], halfScreenwid + (270 * ratio) - achStar[1].pixelInset.width / 2 + Mathf.Max(0,(1 - val - 0.1f) * halfScreenwid * 6));
	}
	
	public virtual void  FadeOut3(float val)
	{
		SetOffsetX(ach3Desc, achDescX + Mathf.Max(0,(1 - val) * halfScreenwid * 6));
		SetInsetX(ach3Ico, achIcoX + Mathf.Max(0,(1 - val) * halfScreenwid * 6));
		SetInsetX(achStar[2], halfScreenwid + (270 * ratio) - achStar[2].pixelInset.width / 2 + Mathf.Max(0,(1 - val) * halfScreenwid * 6));
	}
	
	/// <summary>
	/// Uses a fixed 700 pixels, not scaled by ratio, for the x of all nine row elements.
	/// </summary>
	public virtual void  InvisAll()
	{
		SetOffsetX(ach1Desc, 700);
		SetInsetX(ach1Ico, 700);
		SetInsetX(achStar[0], 700);
		SetOffsetX(ach2Desc, 700);
		SetInsetX(ach2Ico, 700);
		SetInsetX(achStar[1], 700);
		SetOffsetX(ach3Desc, 700);
		SetInsetX(ach3Ico, 700);
		SetInsetX(achStar[2], 700);
	}
	
	/// <summary>
	/// val picks the row 0–2. Calling it again while that row is animating restarts its timer from
	/// 0.
	/// </summary>
	public virtual void  Achieve(int val)
	{
		CalcAch();
		fadeEnabled[val] = true;
		fadeDown[val] = true;
		fadeVal[val] = 0;
	}
	
	public virtual void  Untick()
	{
		ach1Tick.enabled = false;
		ach2Tick.enabled = false;
		ach3Tick.enabled = false;
	}
	
	/// <summary>
	/// Re-enables row 0 on every call. All five elements share one vertical shift of max(0, 0.8 -
	/// val) * 400 * ratio above downAmount. At val 0 that is 320 scaled pixels; at the final -4 it
	/// is 1920.
	/// </summary>
	public virtual void  FadeDown1(float val)
	{
		ach1Desc.enabled = true;
		ach1Ico.enabled = true;
		achStar[0].enabled = true;
		ach1Tick.enabled = true;
		SetInsetY(backs[0], downAmount + Mathf.Max(0,(1 - val - 0.2f) * 400 * ratio));
		SetInsetY(ach1Tick, downAmount + Mathf.Max(0,(1 - val - 0.2f) * 400 * ratio));
		SetOffsetY(ach1Desc, downAmount + 82 * ratio + Mathf.Max(0,(1 - val - 0.2f) * 400 * ratio));
		SetInsetY(ach1Ico, downAmount + 6 * ratio + Mathf.Max(0,(1 - val - 0.2f) * 400 * ratio));
		SetInsetY(achStar[0], downAmount + 28 * ratio + Mathf.Max(0,(1 - val - 0.2f) * 400 * ratio));
	}
	
	public virtual void  FadeDown2(float val)
	{
		ach2Desc.enabled = true;
		ach2Ico.enabled = true;
		achStar[1].enabled = true;
		ach2Tick.enabled = true;
		// Rows 1 and 2 use fixed coordinates for a 1136-pixel-high layout, recentred on the actual
		// height. At height 960, 908 becomes 908 - 88 = 820. Their shift is 200 unscaled pixels
		// per unit rather than 400 scaled.
		SetInsetY(backs[1], (908 - (1136-Screen.height)/2f) + Mathf.Max(0,(1 - val - 0.2f) * 200));
		SetInsetY(ach2Tick, (908 - (1136-Screen.height)/2f)  + Mathf.Max(0,(1 - val - 0.2f) * 200));
		SetOffsetY(ach2Desc, (990 - (1136-Screen.height)/2f)  + Mathf.Max(0,(1 - val - 0.2f) * 200));
		SetInsetY(ach2Ico, (914 - (1136-Screen.height)/2f)  + Mathf.Max(0,(1 - val - 0.2f) * 200));
		SetInsetY(achStar[1], (936 - (1136-Screen.height)/2f)  + Mathf.Max(0,(1 - val - 0.2f) * 200));
	}
	
	public virtual void  FadeDown3(float val)
	{
		ach3Desc.enabled = true;
		ach3Ico.enabled = true;
		achStar[2].enabled = true;
		ach3Tick.enabled = true;
		SetInsetY(backs[2], (908 - (1136-Screen.height)/2f) + Mathf.Max(0,(1 - val - 0.2f) * 200));
		SetInsetY(ach3Tick, (908 - (1136-Screen.height)/2f) + Mathf.Max(0,(1 - val - 0.2f) * 200));
		SetOffsetY(ach3Desc, (990 - (1136-Screen.height)/2f) + Mathf.Max(0,(1 - val - 0.2f) * 200));
		SetInsetY(ach3Ico, (914 - (1136-Screen.height)/2f) + Mathf.Max(0,(1 - val - 0.2f) * 200));
		SetInsetY(achStar[2], (936 - (1136-Screen.height)/2f) + Mathf.Max(0,(1 - val - 0.2f) * 200));
	}
	
	/// <summary>
	/// Parks the banners at the top edge and clears both flags for all rows. The row texts, icons,
	/// stars and ticks keep their current state.
	/// </summary>
	public virtual void  StopFades()
	{
		SetInsetY(backs[0], Screen.height);
		SetInsetY(backs[1], Screen.height);
		SetInsetY(backs[2], Screen.height);
		fadeEnabled[0] = false;
		fadeDown[0] = false;
		fadeEnabled[1] = false;
		fadeDown[1] = false;
		fadeEnabled[2] = false;
		fadeDown[2] = false;
	}
	
	/// <summary>
	/// pixelInset is a Rect struct, so the copy must be modified and assigned back for the change
	/// to take effect; the other three helpers do the same for insets and text offsets.
	/// </summary>
	private static void SetInsetX(GUITexture target, float value)
	{
		Rect inset = target.pixelInset;
		inset.x = value;
		target.pixelInset = inset;
	}
	
	private static void SetInsetY(GUITexture target, float value)
	{
		Rect inset = target.pixelInset;
		inset.y = value;
		target.pixelInset = inset;
	}
	
	private static void SetOffsetX(GUIText target, float value)
	{
		Vector2 offset = target.pixelOffset;
		offset.x = value;
		target.pixelOffset = offset;
	}
	
	private static void SetOffsetY(GUIText target, float value)
	{
		Vector2 offset = target.pixelOffset;
		offset.y = value;
		target.pixelOffset = offset;
	}
}
