/*
 * Runs the end-of-level results screen in three stages: time, then gem score, then achievements.
 * VictoryStart opens the time stage, and Update then drives it frame by frame: it drops a backdrop
 * panel from above the screen until it is centered, counts the shown value up, and plays the
 * sounds and particles. Next moves to the following stage once the current one sets achCompleted,
 * and Reset hides everything between stages. In the achievement stage the panels slide in, stars
 * fly into a bottom row that FixDownStars lays out, and the panels slide out. Five best times are
 * kept in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class FinishController : MonoBehaviour {

	/// <summary>
	/// When finished is false, Update only fades line by elapsed play time; the whole results
	/// sequence runs only while it is true.
	/// </summary>
	public bool finished, inGame, mute;
	
	public GUITexture line;
	
	//Time
	public bool time,inPlace,count,best;
	public float bestTime, fullTime, countTime;
	
	public Renderer bestRender;
	
	public Transform bestParticle, bestFlash;
	
	//Score
	public bool score;
	public float countScore, fullScore;
	
	//Achievements
	public bool ach, achCompleted;
	public GUITexture ach1Back, ach2Back, ach3Back;
	public Texture achCompPan,achNormPan;
	public PauseMenu achs;
	public GUIText achLevel;
	public TextMesh achLevel3D;
	
	public Transform[] aniStars;
	public int currentStar;
	public int currentAch;
	
	public GameObject doneStar;
	public List<Transform>bottomStars = new List<Transform>();
	/// <summary>
	/// done says which achievements still have stars to animate in this pass, and also which panels
	/// slide in or out. wereDone records the ones resolved in this pass so they can be copied back
	/// into done for the slide-out.
	/// </summary>
	public bool[] done, wereDone;
	
	/// <summary>
	/// Index into bottomStars of the next slot a flying star fills, refreshed from
	/// dyn.levelProgress.
	/// </summary>
	public int prog;
	public float xDist, yDist;
	
	public Material emptyStar, fullStar;
	
	public float waitTime;
	/// <summary>
	/// waitTime is one shared countdown for the grow, wait and shrink phases, and each phase sets
	/// it to 1 second.
	/// </summary>
	public bool wait, shrink, grow;
	
	public int level;
	
	public Transform achStarParticle, levelFlash, levelStar;
	public GUITexture achStarBox;	
	
	//Time and Score
	public GUIText timeGUI, scoreGUI;
	public GUITexture back;
	public Texture timeTxtr, scoreTxtr, achTxtr;
	
	public float[] besttimes;
	
	public GameObject high;
	public GUIText[] displayTimes;
	
	public AudioSource timeloop;
	
	/// <summary>
	/// downspeed is the panel's falling speed in pixels per second, growing by 6000 each second.
	/// ratio scales layout from a 768-pixel-wide reference.
	/// </summary>
	public float downspeed,ratio;
	public VictoryNext cont;
	public ActivatePauseTest global;
	public DynamicAchievements dyn;
	public int index;
	public int displayScore;
	
	public Animation chest;
	public Camera chestCam;
	
	public ParticleSystem gemParts;

	public bool starPlayed;
	
	public AudioSource starSound;
	
	public bool[] slideinPlayed;
	
	public AudioSource[] slideinSound;
	
	public bool[] slideoutPlayed;
	
	public AudioSource[] slideoutSound;
	
	public AudioSource levelSound;
	
	public AudioSource recordSound;
	
	public AudioSource timeSound;
	
	public AudioSource timeEndSound;
	
	public AudioSource gemSound;
	
	public AudioSource gemEndSound;
	
	public float adjustment;
	
	public Camera regCam, levCam;
	
	public bool parts;
	
	/// <summary>
	/// ygoal is the pixel y at which the backdrop's bottom edge stops so that it sits vertically
	/// centered.
	/// </summary>
	public float ygoal,halfScreenwid;
	
	/// <summary>
	/// topRow and botRow are world y values for the two rows of bottom stars.
	/// </summary>
	public float topRow, botRow, rightStarPos;
	
	
	/// <summary>
	/// besttimes must hold at least five entries; a missing key loads as 0.
	/// </summary>
	public void Start(){
		halfScreenwid = Screen.width/2f;
		ratio = Screen.width/768f;
		
		//Load Besttimes
		besttimes[0] = PlayerPrefs.GetFloat("BestTime1",0);
		besttimes[1] = PlayerPrefs.GetFloat("BestTime2",0);
		besttimes[2] = PlayerPrefs.GetFloat("BestTime3",0);
		besttimes[3] = PlayerPrefs.GetFloat("BestTime4",0);
		besttimes[4] = PlayerPrefs.GetFloat("BestTime5",0);
		
		chestCam.rect = new Rect(chestCam.rect.x, (Screen.height/2f - back.texture.height/2f * ratio + 65*ratio)/Screen.height, chestCam.rect.width, chestCam.rect.height);
		// Maps a pixel height into -100..100 by taking its fraction of screen height times 200,
		// minus 100. Example: screen 768 high, backdrop 400 high, ratio 1 gives (384-200+200)/768
		// = 0.5, so topRow 0; botRow uses 304/768, giving about -20.8.
		topRow = (Screen.height/2f - back.texture.height/2f * ratio + 200*ratio)/Screen.height * 200 - 100;
		botRow = (Screen.height/2f - back.texture.height/2f * ratio + 120*ratio)/Screen.height * 200 - 100;
		
		parts = true;
		ygoal = Screen.height / 2f - back.texture.height*ratio / 2f;
	}
	
	public void  Update (){
		if(finished){
			if(time){
				if(!inPlace){
					// Each frame the panel moves down by the current speed, then the speed grows,
					// so the fall accelerates. When it passes ygoal it snaps to ygoal and the
					// counting begins.
					back.pixelInset = new Rect(back.pixelInset.x, back.pixelInset.y - downspeed * Time.deltaTime * ratio, back.pixelInset.width, back.pixelInset.height);
					downspeed += 6000 * Time.deltaTime;
					if(back.pixelInset.y < ygoal){
						timeSound.Play();
						timeSound.loop = true;
						inPlace = true;
						timeGUI.enabled = true;
						back.pixelInset = new Rect(back.pixelInset.x, ygoal, back.pixelInset.width, back.pixelInset.height);
						// displayTimes must not be longer than besttimes.
						for(index = 0;index < displayTimes.Length;index++){
							displayTimes[index].enabled = true;
							displayTimes[index].text = ToTime(besttimes[index]);
						}	
					}
				}
				else if(count){
					// Counts at min(120, fullTime) per second, so runs under 120 s finish in about
					// one second and longer ones take fullTime/120 seconds (300 s takes 2.5 s).
					countTime += Mathf.Min(120,fullTime) * Time.deltaTime;
					if(countTime < fullTime){
						timeGUI.text = ToTime(countTime);
					}
					else{
						timeSound.loop = false;
						// achCompleted is what allows Next to advance to the next stage.
						achCompleted = true;
						timeEndSound.Play();
						count = false;
						timeGUI.text = ToTime(fullTime);
						if(best)
							recordSound.Play();
					}
						
				}
				else{
					timeGUI.text = ToTime(fullTime);
					// Best banner: for the first 0.4 s its scale eases toward 11 by 2, then eases
					// back toward 5.5 by 1. At 0.5 s best is cleared, so the particle burst fires
					// only once.
					if(best){
						bestRender.enabled = true;
						bestTime += Time.deltaTime;
						Vector3 scale = bestRender.transform.localScale;
						if(bestTime < .4f){
							scale.x = Mathf.Min(11, scale.x + (11-scale.x)*Time.deltaTime*30);
							scale.z = Mathf.Min(2, scale.z + (2-scale.z)*Time.deltaTime*30);
						}
						else{
							scale.x = Mathf.Max(5.5f, scale.x + (5.5f-scale.x)*Time.deltaTime*60);
							scale.z = Mathf.Max(1, scale.z + (1-scale.z)*Time.deltaTime*60);
						}
						bestRender.transform.localScale = scale;
						if(bestTime >= .5f){
							best = false;
							if(parts){
								bestParticle.particleSystem.Emit(20);
								bestFlash.particleSystem.Emit(1);
							}
						}
					}
				}
			}			
			else if(score){
				if(!inPlace){
					back.pixelInset = new Rect(back.pixelInset.x, back.pixelInset.y - downspeed * Time.deltaTime * ratio, back.pixelInset.width, back.pixelInset.height);
					downspeed += 6000 * Time.deltaTime;
					if(back.pixelInset.y < ygoal){
						gemSound.Play();
						gemSound.loop = true;
						inPlace = true;
						scoreGUI.enabled = true;
						back.pixelInset = new Rect(back.pixelInset.x, ygoal, back.pixelInset.width, back.pixelInset.height);
						chest.Play("Open");
						chest.PlayQueued("Fill");
						chestCam.enabled = true;
						if(parts){
							gemParts.enableEmission = true;
							gemParts.Play();
						}
					}
				}
				else if(count){
					// Rate is max(100, fullScore/2) gems per second: 50 gems take 0.5 s, and 1000
					// gems count at 500 per second and take 2 s.
					countScore += Mathf.Max(100,fullScore/2) * Time.deltaTime;
					displayScore = (int)countScore;
					if(displayScore < fullScore){
						scoreGUI.text = displayScore*1 + "";
					}
					else{
						gemSound.loop = false;
						gemEndSound.Play();
						achCompleted = true;
						count = false;
						scoreGUI.text = fullScore + "";
						if(parts)
							gemParts.enableEmission = false;
						chest.Stop();
					}
				}
				else{
					scoreGUI.text = fullScore + "";
				}
			}
			else if(ach){
				if(!inPlace){
					back.pixelInset = new Rect(back.pixelInset.x, back.pixelInset.y - downspeed * Time.deltaTime * ratio, back.pixelInset.width, back.pixelInset.height);
					downspeed += 6000 * Time.deltaTime;
					if(back.pixelInset.y < ygoal){
						inPlace = true;						
						back.pixelInset = new Rect(back.pixelInset.x, ygoal, back.pixelInset.width, back.pixelInset.height);
						// Sets up the achievement panel. All three done flags are set true here
						// only so that every panel slides in during grow; they are reloaded from
						// dyn when grow ends.
						achs.InvisAll();
						achs.EnableAll();
						grow = true;
						waitTime = 1;
						ach1Back.texture = dyn.achievementsComplete[0] ? achCompPan : achNormPan;
						ach2Back.texture = dyn.achievementsComplete[1] ? achCompPan : achNormPan;
						ach3Back.texture = dyn.achievementsComplete[2] ? achCompPan : achNormPan;
						level = dyn.level;
						achLevel.text = "" + level;
						achLevel3D.text = "" + level;
						done[0] = true;
						done[1] = true;
						done[2] = true;
						prog = dyn.levelProgress;
						achStarBox.enabled = true;
						ach1Back.enabled = true;
						ach2Back.enabled = true;
						ach3Back.enabled = true;
						achLevel3D.renderer.enabled = true;
						
						//Fix down stars	
						
						FixDownStars();
					}
				}
				else if(grow){
					// time runs from 0 to 1 over one second. Each panel sits left of center by
					// max(0, (1-time-d)*halfScreenwid*6), with d = 0.2, 0.1 and 0, so panel 1
					// lands at time 0.8, panel 2 at 0.9 and panel 3 at 1. Example: halfScreenwid
					// 384 and time 0.5 put panel 1 at 0.3*2304 ≈ 691 px left.
					waitTime -= Time.deltaTime;
					float time = 1-waitTime;
					if(done[0]){
						if(!slideinPlayed[0] && time >= .7f){
							slideinPlayed[0] = true;
							slideinSound[0].Play();
						}
						ach1Back.pixelInset = new Rect(halfScreenwid-ach1Back.pixelInset.width/2 - Mathf.Max(0, (1-time-.2f)*halfScreenwid*6), ach1Back.pixelInset.y, ach1Back.pixelInset.width, ach1Back.pixelInset.height);
						achs.Fade1(time);
					}
					else{
						achs.Fade1(1);
					}
					if(done[1]){
						if(!slideinPlayed[1] && time >= .8f){
							slideinPlayed[1] = true;
							slideinSound[1].Play();
						}
						ach2Back.pixelInset = new Rect(halfScreenwid-ach2Back.pixelInset.width/2 - Mathf.Max(0, (1-time-.1f)*halfScreenwid*6), ach2Back.pixelInset.y, ach2Back.pixelInset.width, ach2Back.pixelInset.height);
						achs.Fade2(time);
					}
					else{
						achs.Fade2(1);
					}
					if(done[2]){
						if(!slideinPlayed[2] && time >= .9f){
							slideinPlayed[2] = true;
							slideinSound[2].Play();
						}
						ach3Back.pixelInset = new Rect(halfScreenwid-ach3Back.pixelInset.width/2 - Mathf.Max(0, (1-time)*halfScreenwid*6), ach3Back.pixelInset.y, ach3Back.pixelInset.width, ach3Back.pixelInset.height);
						achs.Fade3(time);
					}
					else{
						achs.Fade3(1);
					}
					achs.EnableAll();
					// After the slide-in, done holds only the completed achievements, so only
					// their stars fly. ResetStars then places the stars for currentAch.
					if(waitTime <= 0){
						grow = false;
						slideinPlayed[0] = false;
						slideinPlayed[1] = false;
						slideinPlayed[2] = false;
						done[0] = dyn.achievementsComplete[0];
						done[1] = dyn.achievementsComplete[1];
						done[2] = dyn.achievementsComplete[2];
						ResetStars();
						wereDone[0] = false;
						wereDone[1] = false;
						wereDone[2] = false;
					}
				}
				else if(wait){
					waitTime -= Time.deltaTime;
					
					if(waitTime <= 0)
						wait = false;
				}
				else if(shrink){
					// Panels of resolved achievements fade out as waitTime runs down. At zero, dyn
					// and achs recompute, the backs revert to the normal texture, and grow
					// restarts so the updated panels slide back in.
					waitTime -= Time.deltaTime;
					float time = 0;
					if(done[0]){
						if(!slideoutPlayed[0] && time >= 0){
							slideoutPlayed[0] = true;
							slideoutSound[0].Play();
						}
						ach1Back.pixelInset = new Rect(halfScreenwid-ach1Back.pixelInset.width/2 + Mathf.Max(0,(1-time-.2f)*halfScreenwid*6), ach1Back.pixelInset.y, ach1Back.pixelInset.width, ach1Back.pixelInset.height);
						achs.FadeOut1(waitTime);
					}
					if(done[1]){
						if(!slideoutPlayed[1] && time >= .1f){
							slideoutPlayed[1] = true;
							slideoutSound[1].Play();
						}
						ach2Back.pixelInset = new Rect(halfScreenwid-ach1Back.pixelInset.width/2 + Mathf.Max(0,(1-time-.2f)*halfScreenwid*6), ach2Back.pixelInset.y, ach2Back.pixelInset.width, ach2Back.pixelInset.height);
						achs.FadeOut2(waitTime);
					}
					if(done[2]){
						if(!slideoutPlayed[2] && time >= .2f){
							slideoutPlayed[2] = true;
							slideoutSound[2].Play();
						}
						ach3Back.pixelInset = new Rect(halfScreenwid-ach1Back.pixelInset.width/2 + Mathf.Max(0,(1-time-.2f)*halfScreenwid*6), ach3Back.pixelInset.y, ach3Back.pixelInset.width, ach3Back.pixelInset.height);
						achs.FadeOut3(waitTime);
					}
					
					if(waitTime <= 0){
						slideoutPlayed[0] = false;
						slideoutPlayed[1] = false;
						slideoutPlayed[2] = false;
						shrink = false;
						dyn.EndGameStuff();
						achs.CalcAch();
						achs.Untick();
						ach1Back.texture = achNormPan;
						ach2Back.texture = achNormPan;
						ach3Back.texture = achNormPan;
						grow = true;
						waitTime = 1;
					}
				}
				else if(!achCompleted){
					if(done[currentAch]){
						if(!starPlayed){
							starPlayed = true;
							starSound.Play();
						}
						aniStars[currentStar].renderer.enabled = true;
						xDist = bottomStars[prog].position.x - aniStars[currentStar].position.x;
						yDist = bottomStars[prog].position.y - aniStars[currentStar].position.y;
						// The star moves ten times the remaining distance times deltaTime each
						// frame; at 60 fps that is one sixth of the gap per frame, landing within
						// 1 unit on both axes.
						aniStars[currentStar].position = new Vector3(aniStars[currentStar].position.x + xDist * 10 * Time.deltaTime, aniStars[currentStar].position.y + yDist * 10 * Time.deltaTime, aniStars[currentStar].position.z);
						if(Mathf.Abs(xDist) < 1 && Mathf.Abs(yDist) < 1){
							dyn.AddStar();
							bottomStars[prog].renderer.material = fullStar;
							aniStars[currentStar].renderer.enabled = false;
							if(parts){
								achStarParticle.position = bottomStars[prog].position;
								achStarParticle.particleSystem.Play();
							}
							++currentStar;
							prog = dyn.levelProgress;
							wait = true;
							waitTime = 1;
							//Fix down stars
							FixDownStars();
							CheckLevel();
							starPlayed = false;
						}
						// Once achievementStars[currentAch] stars have landed, the achievement is
						// resolved and recorded in wereDone, and the stars are reset for the next
						// one.
						if(currentStar >= dyn.achievementStars[currentAch]){
							currentStar = 0;
							done[currentAch] = false;
							dyn.Resolve(currentAch);
							achs.SetToVict();
							wereDone[currentAch] = true;
							++currentAch;
							ResetStars();
						}
					}
					else{
						++currentAch;
						ResetStars();
					}
					// Past index 2 every achievement has been visited, so the shrink phase starts
					// with done limited to the ones resolved.
					if(currentAch > 2){
						achCompleted = true;
						shrink = true;
						waitTime = 1;
						done[0] = wereDone[0];
						done[1] = wereDone[1];
						done[2] = wereDone[2];
						currentAch = 0;
					}
				}
			}
		}
		else{
			// Alpha is 0.7 - time/60 clamped to [0.1953125, 0.5859375]. At time 0 it clamps to
			// 0.5859375, at 12 s it is 0.5, and from about 30 s it stays at the floor.
			line.color = new Color(line.color.r, line.color.g, line.color.b, Mathf.Clamp((float)(.7f - global.time/60f),.1953125f, .1953125f *3));
		}
	}
	
	/// <summary>
	/// Called after each star lands; it acts only when dyn.level has risen above the cached level,
	/// and then redraws the bottom row for the new level's requirement.
	/// </summary>
	public virtual void CheckLevel(){
		if(dyn.level > level){
			levelSound.Play();
			level = dyn.level;
			//Fix down stars
			FixDownStars();
			prog = dyn.levelProgress;
			achLevel3D.text = "" + level;
			if(parts){
				levelFlash.particleSystem.Play();
				levelStar.particleSystem.Play();
			}
			FixDownStars();
		}
	}
	
	/// <summary>
	/// Past the last achievement this does nothing. For a done achievement it shows that many
	/// flying stars and places them in a one-, two- or three-star pattern on its panel's row, each
	/// row 25 units lower. Any other count leaves the positions unchanged.
	/// </summary>
	public virtual void ResetStars(){
		if(currentAch > 2){
		}
		else if(done[currentAch]){
			for(int i = 0; i < dyn.achievementStars[currentAch]; i++)
				aniStars[i].renderer.enabled = true;
			if(dyn.achievementStars[currentAch] == 3){
				aniStars[0].position = new Vector3(10047.75f, 54.75f - 25*currentAch, aniStars[0].position.z);
				aniStars[1].position = new Vector3(10042.5f, 46 - 25*currentAch, aniStars[1].position.z);
				aniStars[2].position = new Vector3(10053.1f, 46 - 25*currentAch, aniStars[2].position.z);
			}
			else if(dyn.achievementStars[currentAch] == 2){
				aniStars[0].position = new Vector3(10043.5f, 51 - 25*currentAch, aniStars[0].position.z);
				aniStars[1].position = new Vector3(10053.5f, 51 - 25*currentAch, aniStars[1].position.z);
			}
			else if(dyn.achievementStars[currentAch] == 1){
				aniStars[0].position = new Vector3(10048.5f, 51 - 25*currentAch, aniStars[0].position.z);
			}
			achs.DisableStar(currentAch);
		}
		else{
			// aniStars must hold at least three transforms.
			aniStars[0].renderer.enabled = false;
			aniStars[1].renderer.enabled = false;
			aniStars[2].renderer.enabled = false;
		}
	}
	
	public virtual void FixDownStars(){
		foreach(Transform t in bottomStars){
			t.renderer.enabled = false;
		}
		// Requirements are indexed by dyn.level % 10, so levels 3, 13 and 23 share one entry.
		// halfTop gets the extra star when the count is odd.
		int halfTop = Mathf.CeilToInt(dyn.levelRequirements[(dyn.level%10)]/2f);
		int halfBot = Mathf.FloorToInt(dyn.levelRequirements[(dyn.level%10)]/2f);
		for(int i = 0; i < dyn.levelRequirements[(dyn.level%10)]; i++){
			if(i >= dyn.levelRequirements[(dyn.level%10)])
				return;
			GameObject go;
			// The list only grows: missing slots are made from doneStar as children of this object
			// and reused by later calls.
			if(i >= bottomStars.Count){
				go = (GameObject)Instantiate(doneStar);
				go.transform.parent = transform;
				bottomStars.Add(go.transform);
			}
			// Slots below dyn.levelProgress show as full and the rest as empty.
			if(i >= dyn.levelProgress)
				bottomStars[i].renderer.material = emptyStar;
			else
				bottomStars[i].renderer.material = fullStar;
			bottomStars[i].renderer.enabled = true;
			if(dyn.levelRequirements[(dyn.level%10)]<6){
				// Under 6 stars, one row is centered on x 10000 with 12-unit spacing: 3 stars sit
				// at 9988, 10000 and 10012.
				bottomStars[i].position = new Vector3(10000 - (dyn.levelRequirements[(dyn.level%10)] - 1)*6 + i*12, topRow, bottomStars[i].position.z);
			}
			else if(i < halfTop){
				// With 6 or more, both rows are centered. For 7 stars, halfTop is 4 and halfBot is
				// 3: the top row is x 9982 to 10018, and the bottom row is 9988, 10000 and 10012.
				bottomStars[i].position = new Vector3(10000 - (halfBot)*6 + i*12, topRow, bottomStars[i].position.z);
			}
			else{
				bottomStars[i].position = new Vector3(10000 - (halfTop)*6 + (i - halfBot)*12, botRow, bottomStars[i].position.z);
			}
		}
	}
	
	/// <summary>
	/// Truncates to whole minutes and seconds and pads seconds to two digits; minutes are not
	/// capped. 75.9 gives "1:15", 5 gives "0:05" and 3600 gives "60:00".
	/// </summary>
	public virtual string ToTime(float seconds){
		int min = (int)(seconds/60);
		int sec = (int)(seconds % 60);
		return(sec >= 10 ? min + ":" + sec : min + ":0" + sec);
	}
	
	/// <summary>
	/// Starts the time stage with the panel parked just above the top edge (y = Screen.height). It
	/// reads the run's gems and time from global; the updated list is saved only when Next leaves
	/// the time stage.
	/// </summary>
	public virtual void VictoryStart(){
		ygoal = Screen.height / 2f - back.texture.height*ratio / 2f;
		line.enabled = false;
		back.pixelInset = new Rect(back.pixelInset.x, Screen.height, back.pixelInset.width, back.pixelInset.height);
		finished = true;
		time = true;
		inPlace = false;
		count = true;
		best = true;
		cont.Activate();
		fullScore = global.thisGems;
		fullTime = (float)global.time;
		//Time
		back.texture = timeTxtr;
		
		// The list is kept highest first. A time at least equal to the fifth entry is inserted by
		// shifting smaller entries down, and the old fifth is dropped. Example: [90,80,70,60,50]
		// with 75 becomes [90,80,75,70,60]. Otherwise best is cleared, so there is no banner or
		// record sound.
		if(fullTime >= besttimes[4]){
			besttimes[4] = fullTime;
			if(fullTime >= besttimes[3]){
				besttimes[4] = besttimes[3];
				besttimes[3] = fullTime;
				if(fullTime >= besttimes[2]){
					besttimes[3] = besttimes[2];
					besttimes[2] = fullTime;
					if(fullTime >= besttimes[1]){
						besttimes[2] = besttimes[1];
						besttimes[1] = fullTime;
						if(fullTime >= besttimes[0]){
							besttimes[1] = besttimes[0];
							besttimes[0] = fullTime;
						}
					}
				}
			}
		}
		else{
			best = false;
		}
	}

	/// <summary>
	/// Every branch requires achCompleted, so a call made mid-animation does nothing.
	/// </summary>
	public virtual void Next(){
		ygoal = Screen.height / 2f - back.texture.height*ratio / 2f;
		if(time && achCompleted){
			Save();
			Reset();
			time = false;
			score = true;
			back.texture = scoreTxtr;
			back.pixelInset = new Rect(back.pixelInset.x, Screen.height, back.pixelInset.width, back.pixelInset.height);
		}
		else if(score && achCompleted){
			achs.StopFades();
			Reset();
			back.pixelInset = new Rect(back.pixelInset.x, Screen.height, back.pixelInset.width, back.pixelInset.height);
			achs.SetToVict();
			achs.CalcAch();
			score = false;
			ach = true;
			back.texture = achTxtr;
			// If no achievement is complete, the achievement stage is skipped and the screen
			// closes at once.
			if(!dyn.achievementsComplete[0] && !dyn.achievementsComplete[1] && !dyn.achievementsComplete[2]){
				Reset();
				achs.DisableAll();
				cont.Deactivate();
				finished = false;
				global.EnableMain();
				dyn.EndGameStuff();
			}
		}
		else if(ach && achCompleted){
			Reset();
			achs.DisableAll();
			cont.Deactivate();
			finished = false;
			global.EnableMain();
		}
	}
	
	/// <summary>
	/// Uses the same keys that Start reads.
	/// </summary>
	public virtual void Save(){
		PlayerPrefs.SetFloat("BestTime1",besttimes[0]);
		PlayerPrefs.SetFloat("BestTime2",besttimes[1]);
		PlayerPrefs.SetFloat("BestTime3",besttimes[2]);
		PlayerPrefs.SetFloat("BestTime4",besttimes[3]);
		PlayerPrefs.SetFloat("BestTime5",besttimes[4]);
	}
	
	/// <summary>
	/// Hides every stage's visuals, parks the backdrop above the screen, and zeroes the counters
	/// and fall speed so the next panel drops from rest. Stage flags are left to the caller.
	/// </summary>
	public virtual void Reset(){
		achCompleted = false;
		back.pixelInset = new Rect(back.pixelInset.x, Screen.height, back.pixelInset.width, back.pixelInset.height);
		inPlace = false;
		count = true;
		//Time
		bestRender.enabled = false;
		timeGUI.enabled = false;
		foreach(GUIText g in displayTimes)
			g.enabled = false;
		//Score
		scoreGUI.enabled = false;
		ach1Back.enabled = false;
		ach2Back.enabled = false;
		ach3Back.enabled = false;
		achLevel.enabled = false;
		achLevel3D.renderer.enabled = false;
		achStarBox.enabled = false;
		if(bottomStars.Count != 0){
			foreach(Transform t in bottomStars){
				t.renderer.enabled = false;
			}
		}
		chestCam.enabled = false;
		countScore = 0;
		countTime = 0;			
		bestTime = 0;
		downspeed = 0;
	}
	
	/// <summary>
	/// Clears all five best times and persists the zeros immediately.
	/// </summary>
	public virtual void HardReset(){
		for(int i = 0; i < 5;i++)
			besttimes[i] = 0;
		Save();
	}

	public virtual void Main(){

	}
}
