/*
 * Tracks three rotating achievement slots and a star-driven player level, and persists both
 * through PlayerPrefs. Each slot holds a three-digit type code (hundreds digit tier, tens digit
 * group, units digit index 0–5, with 999 meaning unassigned). Start loads saved state and draws
 * codes for unassigned slots. The public event methods advance the progress of any slot whose code
 * they recognise and call CompleteAchievement once its threshold is reached. EndGameStuff then
 * replaces completed slots through NewNumber, zeroes group-0 progress and saves, while NewNumber
 * records every code it hands out so later draws avoid repeats.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DynamicAchievements : MonoBehaviour
{
	/// <summary>
	/// Type code per slot, read digit by digit by NewNumber and ClearOneShots. The per-slot arrays
	/// are indexed 0–2 and are not allocated here, so each must already hold at least three
	/// entries.
	/// </summary>
	public int[] achievementTypes;

	/// <summary>
	/// Per-slot progress toward the current code's threshold, as an event count or a summed amount
	/// depending on the code.
	/// </summary>
	public float[] achievementProgress;

	public bool[] achievementsComplete;

	/// <summary>
	/// Star count that GetDesc parses from the matching description line.
	/// </summary>
	public int[] achievementStars;

	public int level;

	/// <summary>
	/// Stars earned toward the next level; AddStar carries any excess over the requirement.
	/// </summary>
	public int levelProgress;

	public string[] achievDescs;

	public StatsTest stats;

	/// <summary>
	/// Every code NewNumber has returned, not only completed ones; stored as a comma-separated
	/// string under CompletedList.
	/// </summary>
	public List<int> completedList;

	/// <summary>
	/// Indexed by level % 10, so it needs ten entries; levels 10, 20 and so on use entry 0.
	/// </summary>
	public int[] levelRequirements;

	public PauseMenu pausemenu;

	public DynamicAchievements()
	{
		completedList = new List<int>();
	}

	public virtual void Start()
	{
		// The defaults describe a first run: level 1, slot 0 on code 400, and slots 1 and 2 at 999
		// so they are drawn below.
		level = PlayerPrefs.GetInt("level", 1);
		levelProgress = PlayerPrefs.GetInt("levelProg", 0);
		achievementTypes[0] = PlayerPrefs.GetInt("DynType0", 400);
		achievementTypes[1] = PlayerPrefs.GetInt("DynType1", 999);
		achievementTypes[2] = PlayerPrefs.GetInt("DynType2", 999);
		achievementProgress[0] = PlayerPrefs.GetFloat("DynProg0", 0f);
		achievementProgress[1] = PlayerPrefs.GetFloat("DynProg1", 0f);
		achievementProgress[2] = PlayerPrefs.GetFloat("DynProg2", 0f);
		achievementsComplete[0] = PlayerPrefs.GetInt("DynComp0", 0) == 1;
		achievementsComplete[1] = PlayerPrefs.GetInt("DynComp1", 0) == 1;
		achievementsComplete[2] = PlayerPrefs.GetInt("DynComp2", 0) == 1;
		// Slots are drawn in order, so slot 2's group check already sees slot 1's new code.
		achievementTypes[0] = ((achievementTypes[0] != 999) ? achievementTypes[0] : NewNumber(0));
		achievementTypes[1] = ((achievementTypes[1] != 999) ? achievementTypes[1] : NewNumber(1));
		achievementTypes[2] = ((achievementTypes[2] != 999) ? achievementTypes[2] : NewNumber(2));
		GetDesc(0);
		GetDesc(1);
		GetDesc(2);
		// Appends the saved list after whatever the NewNumber calls above have added.
		GetCompletedList();
	}

	public virtual void GetCompletedList()
	{
		string saved = PlayerPrefs.GetString("CompletedList", string.Empty);
		// Nothing saved means no entries; splitting an empty string would give one empty entry
		// that int.Parse would reject.
		if (saved.Equals(string.Empty))
		{
			return;
		}
		string[] entries = saved.Split(',');
		foreach (string entry in entries)
		{
			// Adds to the existing list rather than replacing it.
			completedList.Add(int.Parse(entry));
		}
	}

	public virtual void SetCompletedList()
	{
		string joined = null;
		// Writes an empty string for an empty list. The loop below would leave joined null.
		if (completedList.Count == 0)
		{
			PlayerPrefs.SetString("CompletedList", string.Empty);
			return;
		}
		foreach (int completed in completedList)
		{
			// For [103, 12] this builds "103,12,", and the Substring below drops the trailing
			// comma to give "103,12".
			joined = RuntimeServices.op_Addition(joined, RuntimeServices.op_Addition(completed, ","));
		}
		PlayerPrefs.SetString("CompletedList", joined.Substring(0, joined.Length - 1));
	}

	public virtual void Save()
	{
		PlayerPrefs.SetInt("level", level);
		PlayerPrefs.SetInt("levelProg", levelProgress);
		PlayerPrefs.SetInt("DynType0", achievementTypes[0]);
		PlayerPrefs.SetInt("DynType1", achievementTypes[1]);
		PlayerPrefs.SetInt("DynType2", achievementTypes[2]);
		PlayerPrefs.SetFloat("DynProg0", achievementProgress[0]);
		PlayerPrefs.SetFloat("DynProg1", achievementProgress[1]);
		PlayerPrefs.SetFloat("DynProg2", achievementProgress[2]);
		// Booleans are stored as 1 or 0, matching the == 1 test in Start.
		PlayerPrefs.SetInt("DynComp0", achievementsComplete[0] ? 1 : 0);
		PlayerPrefs.SetInt("DynComp1", achievementsComplete[1] ? 1 : 0);
		PlayerPrefs.SetInt("DynComp2", achievementsComplete[2] ? 1 : 0);
		SetCompletedList();
	}

	public virtual void EndGameStuff()
	{
		// Resolving before ClearOneShots and Save means the freshly drawn codes and the cleared
		// progress are written together.
		Resolve(0);
		Resolve(1);
		Resolve(2);
		ClearOneShots();
		Save();
	}

	public virtual void AddStar()
	{
		levelProgress++;
		// Example: at level 3 with levelRequirements[3] = 5, the fifth star drops levelProgress to
		// 0 and sets level 4. At most one level is gained per call.
		if (levelProgress >= levelRequirements[level % 10])
		{
			levelProgress -= levelRequirements[level % 10];
			level++;
		}
	}

	public virtual void Resolve(int index)
	{
		if (achievementsComplete[index])
		{
			achievementProgress[index] = 0f;
			achievementsComplete[index] = false;
			// Setting 999 first stops NewNumber's 1000-try check from counting this slot's old
			// code as still held; the group balancing reads only the other two slots.
			achievementTypes[index] = 999;
			achievementTypes[index] = NewNumber(index);
			GetDesc(index);
			Save();
		}
	}

	public virtual int NewNumber(int slot)
	{
		int tier = 0;
		// Tier follows level % 10: 1–4 give tier 0, 5–7 give tier 1, and 8, 9 and 0 (levels 10, 20
		// and so on) give tier 2.
		if (level % 10 > 4 && level % 10 < 8)
		{
			tier = 1;
		}
		else if (level % 10 >= 8 || level % 10 == 0)
		{
			tier = 2;
		}
		// Group is 0 or 1, because the integer Range excludes its upper bound.
		int group = UnityEngine.Random.Range(0, 2);
		if (slot == 0)
		{
			// If the other two slots share a group digit (the tens digit of code % 100), this slot
			// takes the opposite one. For example, with others at 103 and 101, both group 0, this
			// slot gets group 1.
			group = ((achievementTypes[1] % 100 / 10 != achievementTypes[2] % 100 / 10) ? group : (1 - achievementTypes[1] % 100 / 10));
		}
		else if (slot == 1)
		{
			group = ((achievementTypes[0] % 100 / 10 != achievementTypes[2] % 100 / 10) ? group : (1 - achievementTypes[0] % 100 / 10));
		}
		else if (slot == 2)
		{
			group = ((achievementTypes[0] % 100 / 10 != achievementTypes[1] % 100 / 10) ? group : (1 - achievementTypes[0] % 100 / 10));
		}
		bool retry = true;
		int candidate = 999;
		int tries = 0;
		while (retry)
		{
			tries++;
			retry = false;
			// Units digit 0–5; for example tier 1, group 1 and a roll of 4 give 114.
			candidate = tier * 100 + group * 10 + UnityEngine.Random.Range(0, 6);
			// A match with any earlier code forces another draw.
			foreach (int completed in completedList)
			{
				if (completed == candidate)
				{
					retry = true;
				}
			}
			// After 1000 draws the loop ends on the first candidate not held by any slot, even if
			// it was used before. Three slots can hold at most three of the six index values, so
			// such a candidate exists.
			if (tries > 1000 && candidate != achievementTypes[0] && candidate != achievementTypes[1] && candidate != achievementTypes[2])
			{
				print("fail");
				break;
			}
		}
		// The code is recorded when it is handed out, so later draws skip it while the list keeps
		// it.
		completedList.Add(candidate);
		return candidate;
	}

	public virtual void ClearOneShots()
	{
		for (int i = 0; i < 3; i++)
		{
			int type = achievementTypes[i];
			// Group digit 0 marks a per-run goal. For example, 103 gives 10 % 10 = 0 and is
			// zeroed, while 113 gives 1 and carries over.
			if (type / 10 % 10 == 0)
			{
				achievementProgress[i] = 0f;
			}
		}
	}

	/// <summary>
	/// Event handlers share this shape: skip completed slots, match the code, add to progress, and
	/// complete once progress reaches the threshold (!(p &lt; n) means p &gt;= n).
	/// </summary>
	public virtual void Cave()
	{
		for (int i = 0; i < 3; i++)
		{
			if (achievementsComplete[i])
			{
				continue;
			}
			int type = achievementTypes[i];
			if (type == 12)
			{
				achievementProgress[i]++;
				if (!(achievementProgress[i] < 3f))
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	/// <summary>
	/// One event feeds four codes: 3 needs 2 hits, 103 needs 4, 203 needs 6 and 213 needs 50.
	/// </summary>
	public virtual void AstStrike()
	{
		for (int i = 0; i < 3; i++)
		{
			if (achievementsComplete[i])
			{
				continue;
			}
			int type = achievementTypes[i];
			if (type == 3)
			{
				achievementProgress[i]++;
				if (!(achievementProgress[i] < 2f))
				{
					CompleteAchievement(i);
				}
			}
			else if (type == 103)
			{
				achievementProgress[i]++;
				if (!(achievementProgress[i] < 4f))
				{
					CompleteAchievement(i);
				}
			}
			else if (type == 203)
			{
				achievementProgress[i]++;
				if (!(achievementProgress[i] < 6f))
				{
					CompleteAchievement(i);
				}
			}
			else if (type == 213)
			{
				achievementProgress[i]++;
				if (!(achievementProgress[i] < 50f))
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	public virtual void RiteStrike()
	{
		for (int i = 0; i < 3; i++)
		{
			if (achievementsComplete[i])
			{
				continue;
			}
			int type = achievementTypes[i];
			if (type == 13)
			{
				achievementProgress[i]++;
				if (!(achievementProgress[i] < 200f))
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	public virtual void RoidStrike()
	{
		for (int i = 0; i < 3; i++)
		{
			if (achievementsComplete[i])
			{
				continue;
			}
			int type = achievementTypes[i];
			if (type == 113)
			{
				achievementProgress[i]++;
				if (!(achievementProgress[i] < 100f))
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	public virtual void HitMud(bool sliding)
	{
		for (int i = 0; i < 3; i++)
		{
			if (achievementsComplete[i])
			{
				continue;
			}
			int type = achievementTypes[i];
			if (type == 2)
			{
				achievementProgress[i]++;
				if (!(achievementProgress[i] < 4f))
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	/// <summary>
	/// Single-event codes complete on the first call and keep no progress.
	/// </summary>
	public virtual void Desert()
	{
		for (int i = 0; i < 3; i++)
		{
			if (!achievementsComplete[i])
			{
				int type = achievementTypes[i];
				if (type == 4)
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	public virtual void EndWorld()
	{
		for (int i = 0; i < 3; i++)
		{
			if (!achievementsComplete[i])
			{
				int type = achievementTypes[i];
				if (type == 104)
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	public virtual void SixtySeconds()
	{
		for (int i = 0; i < 3; i++)
		{
			if (achievementsComplete[i])
			{
				continue;
			}
			int type = achievementTypes[i];
			if (type == 14)
			{
				CompleteAchievement(i);
			}
			else if (type == 201)
			{
				// Type 201 completes only if GemScore has added nothing since the last
				// ClearOneShots, which zeroes it because its group digit is 0.
				if (achievementProgress[i] == 0f)
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	public virtual void ThreeMins()
	{
		for (int i = 0; i < 3; i++)
		{
			if (!achievementsComplete[i])
			{
				int type = achievementTypes[i];
				if (type == 204)
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	public virtual void SlideDelta(float amt)
	{
	}

	/// <summary>
	/// Adds the raw amount, so type 112 completes once the amounts sum to 60.
	/// </summary>
	public virtual void FlyDelta(float amt)
	{
		for (int i = 0; i < 3; i++)
		{
			if (achievementsComplete[i])
			{
				continue;
			}
			int type = achievementTypes[i];
			if (type == 112)
			{
				achievementProgress[i] += amt;
				if (!(achievementProgress[i] < 60f))
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	public virtual void DistanceMoved(float amt)
	{
		for (int i = 0; i < 3; i++)
		{
			if (achievementsComplete[i])
			{
				continue;
			}
			int type = achievementTypes[i];
			if (type == 114)
			{
				// Distance is divided by 40 and made positive, so amt -80 adds 2; type 114
				// therefore needs 100000 units of movement in either direction.
				achievementProgress[i] += Mathf.Abs(amt / 40f);
				if (!(achievementProgress[i] < 2500f))
				{
					CompleteAchievement(i);
				}
			}
			else if (type == 214)
			{
				achievementProgress[i] += Mathf.Abs(amt / 40f);
				if (!(achievementProgress[i] < 5000f))
				{
					CompleteAchievement(i);
				}
			}
			else if (type == 215 && stats.flying)
			{
				achievementProgress[i] += Mathf.Abs(amt / 40f);
				if (!(achievementProgress[i] < 500f))
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	public virtual void StopSliding()
	{
	}

	public virtual void TrippyDie()
	{
		for (int i = 0; i < 3; i++)
		{
			if (achievementsComplete[i])
			{
				continue;
			}
			int type = achievementTypes[i];
			// 400 is the slot-0 code set by Start and HardReset; NewNumber never yields it because
			// its tier is at most 2.
			if (type == 400)
			{
				CompleteAchievement(i);
			}
			else if (type == 5)
			{
				// Both prefs default to 5; type 5 needs either one changed, while type 105 needs
				// both changed.
				if (PlayerPrefs.GetInt("equipsEvo0", 5) != 5 || PlayerPrefs.GetInt("equipsEvo1", 5) != 5)
				{
					CompleteAchievement(i);
				}
			}
			else if (type == 105 && PlayerPrefs.GetInt("equipsEvo0", 5) != 5 && PlayerPrefs.GetInt("equipsEvo1", 5) != 5)
			{
				CompleteAchievement(i);
			}
		}
	}

	public virtual void SpendGems(float amt)
	{
		for (int i = 0; i < 3; i++)
		{
			if (achievementsComplete[i])
			{
				continue;
			}
			int type = achievementTypes[i];
			if (type == 15)
			{
				achievementProgress[i] += amt;
				if (!(achievementProgress[i] < 1000f))
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	public virtual void FlyWhileFly()
	{
		for (int i = 0; i < 3; i++)
		{
			if (!achievementsComplete[i])
			{
				int type = achievementTypes[i];
				if (type == 102)
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	public virtual void GetSuper()
	{
	}

	public virtual void SuperDelta(float amt)
	{
	}

	/// <summary>
	/// The higher tier needs fewer hits here: 115 needs 10, 205 needs 6.
	/// </summary>
	public virtual void ShieldHit()
	{
		for (int i = 0; i < 3; i++)
		{
			if (achievementsComplete[i])
			{
				continue;
			}
			int type = achievementTypes[i];
			if (type == 115)
			{
				achievementProgress[i]++;
				if (!(achievementProgress[i] < 10f))
				{
					CompleteAchievement(i);
				}
			}
			else if (type == 205)
			{
				achievementProgress[i]++;
				if (!(achievementProgress[i] < 6f))
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	public virtual void HitLog()
	{
		for (int i = 0; i < 3; i++)
		{
			if (achievementsComplete[i])
			{
				continue;
			}
			int type = achievementTypes[i];
			if (type == 202)
			{
				achievementProgress[i]++;
				if (!(achievementProgress[i] < 10f))
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	public virtual void SurviveLava()
	{
		for (int i = 0; i < 3; i++)
		{
			if (!achievementsComplete[i])
			{
				int type = achievementTypes[i];
				if (type == 212)
				{
					CompleteAchievement(i);
				}
			}
		}
	}

	public virtual void GemScore(int amt)
	{
		for (int i = 0; i < 3; i++)
		{
			if (achievementsComplete[i])
			{
				continue;
			}
			int type = achievementTypes[i];
			// Conditions are read from stats at the time of the call: cave for 0 and 111, flying
			// for 11 and 101, sliding for 1 and 211.
			switch (type)
			{
			case 0:
				if (stats.cave)
				{
					achievementProgress[i] += amt;
					if (!(achievementProgress[i] < 5f))
					{
						CompleteAchievement(i);
					}
				}
				break;
			case 10:
				achievementProgress[i] += amt;
				if (!(achievementProgress[i] < 750f))
				{
					CompleteAchievement(i);
				}
				break;
			case 1:
				if (stats.sliding)
				{
					CompleteAchievement(i);
				}
				break;
			case 11:
				if (stats.flying)
				{
					achievementProgress[i] += amt;
					if (!(achievementProgress[i] < 75f))
					{
						CompleteAchievement(i);
					}
				}
				break;
			case 100:
				// Completes only when a single call brings exactly 50; smaller amounts are not
				// accumulated.
				if (amt == 50)
				{
					CompleteAchievement(i);
				}
				break;
			case 110:
				achievementProgress[i] += amt;
				if (!(achievementProgress[i] < 1500f))
				{
					CompleteAchievement(i);
				}
				break;
			case 101:
				if (stats.flying)
				{
					achievementProgress[i] += amt;
					if (!(achievementProgress[i] < 25f))
					{
						CompleteAchievement(i);
					}
				}
				break;
			case 111:
				if (stats.cave)
				{
					achievementProgress[i] += amt;
					if (!(achievementProgress[i] < 200f))
					{
						CompleteAchievement(i);
					}
				}
				break;
			case 210:
				achievementProgress[i] += amt;
				if (!(achievementProgress[i] < 3000f))
				{
					CompleteAchievement(i);
				}
				break;
			case 200:
				achievementProgress[i] += amt;
				if (!(achievementProgress[i] < 500f))
				{
					CompleteAchievement(i);
				}
				break;
			case 201:
				// Accumulates without any completion check in this method.
				achievementProgress[i] += amt;
				break;
			case 211:
				if (stats.sliding)
				{
					achievementProgress[i] += amt;
					if (!(achievementProgress[i] < 500f))
					{
						CompleteAchievement(i);
					}
				}
				break;
			}
		}
	}

	public virtual string GetDesc(int slot)
	{
		// Pads the code to at least three digits, appends a dash and keeps the last four
		// characters: 3 becomes "003-", and 112 becomes "00112-", then "112-".
		string key = RuntimeServices.op_Addition(RuntimeServices.op_Addition("00", achievementTypes[slot]), "-");
		key = key.Substring(key.Length - 4);
		// The resource is loaded and split on every call.
		TextAsset textAsset = (TextAsset)Resources.Load("achdescs");
		string[] lines = textAsset.text.Split('\n');
		string description;
		foreach (string line in lines)
		{
			if (line.Contains(key))
			{
				// The offsets expect a one-digit star count at index 4 and the text from index 6;
				// '@' in the text stands for a line break.
				description = line.Substring(6);
				achievementStars[slot] = int.Parse(line.Substring(4, 1));
				description = description.Replace("@", "\n");
				achievDescs[slot] = description;
				// Returns null on a match. On no match the slot's description and stars keep their
				// previous values.
				return null;
			}
		}
		return RuntimeServices.op_Addition("Unknown_", achievementTypes[slot]);
	}

	/// <summary>
	/// Restores the first-run defaults without reading PlayerPrefs. It clears completedList before
	/// drawing, so slots 1 and 2 may take any code, then saves over the stored state.
	/// </summary>
	public virtual void HardReset()
	{
		level = 1;
		levelProgress = 0;
		achievementTypes[0] = 400;
		achievementTypes[1] = 999;
		achievementTypes[2] = 999;
		achievementProgress[0] = 0f;
		achievementProgress[1] = 0f;
		achievementProgress[2] = 0f;
		achievementsComplete[0] = false;
		achievementsComplete[1] = false;
		achievementsComplete[2] = false;
		completedList = new List<int>();
		achievementTypes[0] = ((achievementTypes[0] != 999) ? achievementTypes[0] : NewNumber(0));
		achievementTypes[1] = ((achievementTypes[1] != 999) ? achievementTypes[1] : NewNumber(1));
		achievementTypes[2] = ((achievementTypes[2] != 999) ? achievementTypes[2] : NewNumber(2));
		GetDesc(0);
		GetDesc(1);
		GetDesc(2);
		Save();
	}

	public virtual void CompleteAchievement(int slot)
	{
		// Marks the slot done, so the event handlers skip it until Resolve redraws it. An
		// AudioSource component must be on the same GameObject.
		achievementsComplete[slot] = true;
		pausemenu.Achieve(slot);
		GetComponent<AudioSource>().Play();
	}
}
