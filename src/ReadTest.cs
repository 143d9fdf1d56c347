/*
 * Builds and streams the level. Start creates pooled clones of each obstacle prefab, four ground
 * tiles per zone, the menu with its buttons, the asteroids and one powerup. It then parses text
 * resources into placement lists for each zone and chunk. Once the player passes dist, ChunkLoad
 * moves the camera and the next ground tile 2000 units forward and places pooled obstacles from a
 * randomly chosen chunk. The InGame, OutGame, StartZone and SuperMan messages set the shared
 * playchunk, dist and superMan state that these placements read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class ReadTest : MonoBehaviour
{
	public string fileName;

	public string extenstion;

	public GameObject[] ground;

	public GameObject[] objs;

	public int chunksNumber;

	public int zoneNumber;

	public GameObject menu;

	public GameObject play;

	public GameObject credits;

	/// <summary>
	/// Z of the latest chunk; each placement adds 2000, and resetting it to -2000 makes the first
	/// chunk land at 0.
	/// </summary>
	public int dist;

	/// <summary>
	/// Zone whose ground tiles and chunk files are used; InGame and OutGame set it to 1, StartZone2
	/// and StartZone3 raise it.
	/// </summary>
	public int playchunk;

	public GameObject[] asteroids;

	public GameObject asteroidObject;

	public GameObject power;

	public GameObject powerup;

	public int nextAsteroid;

	/// <summary>
	/// Grows by 0.03 with each chunk that gets no teleport and returns to 0 when one is rolled.
	/// </summary>
	public float powerChance;

	/// <summary>
	/// Which of the four ground tiles of a zone moves next, cycling 0 to 3.
	/// </summary>
	public int groundNum;

	public List<List<GameObject>> grounds;

	/// <summary>
	/// Indexed [zone][chunk][group][entry][value]. Entry 0 of a group holds only the obstacle type;
	/// each later entry holds x, y, z.
	/// </summary>
	public List<List<List<List<List<int>>>>> optZoneChunks;

	public List<List<GameObject>> objsClones;

	/// <summary>
	/// Next pool slot per obstacle type, wrapping at objsMaxes. Both arrays need an entry for every
	/// objs prefab.
	/// </summary>
	public int[] objsCounts;

	public int[] objsMaxes;

	public bool superMan;

	public int lastZone;

	/// <summary>
	/// Raw roll of the previous ChunkLoad, used so the same roll is never drawn twice in a row.
	/// </summary>
	public int lastChunk;

	public ReadTest()
	{
		extenstion = ".txt";
		grounds = new List<List<GameObject>>();
		optZoneChunks = new List<List<List<List<List<int>>>>>();
		objsClones = new List<List<GameObject>>();
	}

	public virtual void Start()
	{
		// Needs an object tagged pause to exist at startup.
		transform.parent = GameObject.FindGameObjectWithTag("pause").transform;
		// Pooled objects wait far back at z -6000, each one unit further back so none share a
		// spot.
		Vector3 position = new Vector3(0f, 0f, -6000f);
		for (int i = 0; i < objs.Length; i++)
		{
			objsClones.Add(new List<GameObject>());
			for (int j = 0; j < objsMaxes[i]; j++)
			{
				GameObject clone = (GameObject)Instantiate(objs[i], position, Quaternion.identity);
				position.z--;
				clone.transform.parent = transform;
				objsClones[i].Add(clone);
			}
		}
		dist = -2000;
		menu = (GameObject)Instantiate(ground[0]);
		menu.transform.parent = transform;
		DontDestroyOnLoad(menu);
		GameObject playButton = (GameObject)Instantiate(play);
		playButton.transform.parent = menu.transform;
		Vector3 playPosition = playButton.transform.position;
		playPosition.z = 0;
		playButton.transform.position = playPosition;
		DontDestroyOnLoad(playButton);
		GameObject creditsButton = (GameObject)Instantiate(credits);
		creditsButton.transform.parent = menu.transform;
		Vector3 creditsPosition = creditsButton.transform.position;
		creditsPosition.x = 40;
		creditsButton.transform.position = creditsPosition;
		DontDestroyOnLoad(creditsButton);
		// ground[k] must exist for every zone; its four tiles leapfrog forward as chunks are
		// placed.
		for (int k = 0; k < zoneNumber; k++)
		{
			grounds.Add(new List<GameObject>());
			for (int l = 0; l < 4; l++)
			{
				GameObject groundClone = (GameObject)Instantiate(ground[k], position, Quaternion.identity);
				position.z--;
				groundClone.transform.parent = transform;
				grounds[k].Add(groundClone);
			}
		}
		for (int zone = 0; zone < zoneNumber; zone++)
		{
			optZoneChunks.Add(new List<List<List<List<int>>>>());
			for (int chunk = 0; chunk < chunksNumber; chunk++)
			{
				optZoneChunks[zone].Add(new List<List<List<int>>>());
				try
				{
					// Resource names join fileName, zone, an underscore and chunk, e.g. zone 1,
					// chunk 4 ends in 1_4.
					TextAsset textAsset = (TextAsset)Resources.Load(fileName + zone + "_" + chunk);
					string s = textAsset.text;
					int group = 0;
					// Sections split on '_'. The first line of a section, after its first
					// character, is the type, the second is the point count, then one x,y,z line
					// per point.
					string[] sections = s.Split("_"[0]);
					for (int section = 0; section < sections.Length; section++)
					{
						string[] lines = sections[section].Split("\n"[0]);
						// Short sections are skipped without advancing group, so group indices
						// stay dense.
						if (lines.Length < 3)
						{
							continue;
						}
						int type = UnityBuiltins.parseInt(lines[0].Substring(1));
						optZoneChunks[zone][chunk].Add(new List<List<int>>());
						optZoneChunks[zone][chunk][group].Add(new List<int>());
						optZoneChunks[zone][chunk][group][0].Add(type);
						int count = UnityBuiltins.parseInt(lines[1]);
						// If count exceeds the lines present, the index throws and the catch
						// abandons the rest of this chunk, keeping the groups already added.
						for (int line = 2; line < count + 2; line++)
						{
							string[] coords = lines[line].Split(","[0]);
							optZoneChunks[zone][chunk][group].Add(new List<int>());
							optZoneChunks[zone][chunk][group][line - 1].Add(UnityBuiltins.parseInt(coords[0]));
							optZoneChunks[zone][chunk][group][line - 1].Add(UnityBuiltins.parseInt(coords[1]));
							optZoneChunks[zone][chunk][group][line - 1].Add(UnityBuiltins.parseInt(coords[2]));
						}
						group++;
					}
				}
				catch (Exception ex)
				{
					// A missing resource or bad number is only logged; the chunk keeps whatever
					// groups were parsed, possibly none.
					print("broken" + zone + "," + chunk);
					print(ex.StackTrace);
					print(ex.Message);
				}
				print(zone + " " + chunk);
			}
		}
		for (int a = 0; a < asteroids.Length; a++)
		{
			asteroids[a] = (GameObject)Instantiate(asteroidObject, new Vector3(0f, 0f, 0f), Quaternion.identity);
			asteroids[a].transform.parent = transform;
		}
		powerup = (GameObject)Instantiate(power, new Vector3(0f, 0f, -6000f), Quaternion.identity);
		print("ChunkLoaderEnd");
	}

	/// <summary>
	/// Places the given zone-0 chunk at the next 2000-unit step using zone 0's ground tiles. Unlike
	/// ChunkLoad, it does not move the camera or send ColourZone.
	/// </summary>
	public virtual void ChooseChunkLoad(int chunk)
	{
		bool right = !(UnityEngine.Random.Range(0f, 1f) < 0.5f);
		float zone = 0f;
		dist += 2000;
		Vector3 position = grounds[0][groundNum].transform.position;
		position.z = dist;
		grounds[0][groundNum].transform.position = position;
		groundNum++;
		if (groundNum > 3)
		{
			groundNum = 0;
		}
		for (int i = 0; i < optZoneChunks[(int)zone][chunk].Count; i++)
		{
			int type = optZoneChunks[(int)zone][chunk][i][0][0];
			for (int j = 1; j < optZoneChunks[(int)zone][chunk][i].Count; j++)
			{
				int posX = optZoneChunks[(int)zone][chunk][i][j][0];
				int posY = optZoneChunks[(int)zone][chunk][i][j][1];
				int posZ = optZoneChunks[(int)zone][chunk][i][j][2];
				// Takes the next pooled clone of this type; a chunk needing more than objsMaxes of
				// one type reuses clones it has already placed.
				GameObject clone = objsClones[type][objsCounts[type]];
				clone.BroadcastMessage("Right");
				position = clone.transform.position;
				position.x = posX;
				clone.transform.position = position;
				if (right)
				{
					clone.BroadcastMessage("Right");
				}
				else
				{
					clone.BroadcastMessage("Left");
				}
				position = clone.transform.position;
				position.y = posY;
				clone.transform.position = position;
				position = clone.transform.position;
				// Chunk z values are relative; adding dist moves them onto this chunk's stretch.
				position.z = posZ + dist;
				clone.transform.position = position;
				clone.BroadcastMessage("Revive");
				if (superMan)
				{
					clone.BroadcastMessage("SuperHeight");
				}
				objsCounts[type]++;
				if (objsCounts[type] >= objsMaxes[type])
				{
					objsCounts[type] = 0;
				}
			}
		}
	}

	public virtual void ChunkLoad()
	{
		// Almost every call launches an asteroid, whether or not a chunk is placed.
		if (UnityEngine.Random.Range(0f, 1f) > 0.001f)
		{
			AsteroidLaunch();
		}
		// A chunk is placed only once the player's z passes dist, so each call places at most one.
		if (GameObject.FindGameObjectWithTag("Player").transform.position.z > dist)
		{
			GameObject.FindGameObjectWithTag("Player").SendMessage("SpeedUp");
			bool right = !(UnityEngine.Random.Range(0f, 1f) < 0.5f);
			int chunk;
			while (true)
			{
				// Rolls across twice chunksNumber; the upper half picks from the current zone, the
				// lower half from zone 0.
				chunk = Mathf.FloorToInt(UnityEngine.Random.Range(0f, chunksNumber * 2f));
				if (chunk != lastChunk)
				{
					break;
				}
			}
			lastChunk = chunk;
			float zone = UnityBuiltins.parseFloat(chunk) / chunksNumber;
			print(chunk);
			chunk %= chunksNumber;
			// Example with chunksNumber 5 and playchunk 2. Roll 7 gives zone 1.4, so it uses zone
			// 2, chunk 2. Roll 3 gives zone 0 and chunk floor(1.5)=1, shifted to 1+6-1=6. A roll
			// right after a zone-0 chunk always uses playchunk.
			if (zone >= 1f || lastZone == 0)
			{
				zone = playchunk;
			}
			else
			{
				zone = 0f;
				chunk = Mathf.FloorToInt(chunk / 2f);
				chunk = chunk + playchunk * 3 - 1;
				chunk = Mathf.Clamp(chunk, 0, 9);
			}
			print(chunk);
			lastZone = Mathf.FloorToInt(zone);
			dist += 2000;
			Vector3 position = Camera.mainCamera.transform.position;
			position.z = dist;
			Camera.mainCamera.transform.position = position;
			// Ground comes from the current zone even when the obstacles come from zone 0.
			position = grounds[playchunk][groundNum].transform.position;
			position.z = dist;
			grounds[playchunk][groundNum].transform.position = position;
			groundNum++;
			if (groundNum > 3)
			{
				groundNum = 0;
			}
			for (int i = 0; i < optZoneChunks[(int)zone][chunk].Count; i++)
			{
				int type = optZoneChunks[(int)zone][chunk][i][0][0];
				for (int j = 1; j < optZoneChunks[(int)zone][chunk][i].Count; j++)
				{
					int posX = optZoneChunks[(int)zone][chunk][i][j][0];
					int posY = optZoneChunks[(int)zone][chunk][i][j][1];
					int posZ = optZoneChunks[(int)zone][chunk][i][j][2];
					GameObject clone = objsClones[type][objsCounts[type]];
					clone.BroadcastMessage("Right");
					position = clone.transform.position;
					position.x = posX;
					clone.transform.position = position;
					if (right)
					{
						clone.BroadcastMessage("Right");
					}
					else
					{
						clone.BroadcastMessage("Left");
					}
					position = clone.transform.position;
					position.y = posY;
					clone.transform.position = position;
					position = clone.transform.position;
					position.z = posZ + dist;
					clone.transform.position = position;
					clone.BroadcastMessage("Revive");
					// DontRequireReceiver lets clones without a ColourZone handler ignore the
					// tint.
					clone.BroadcastMessage("ColourZone", playchunk - 1, SendMessageOptions.DontRequireReceiver);
					if (superMan)
					{
						clone.BroadcastMessage("SuperHeight");
					}
					objsCounts[type]++;
					if (objsCounts[type] >= objsMaxes[type])
					{
						objsCounts[type] = 0;
					}
				}
			}
			print(zone + "," + chunk);
			// For example, after four misses the chance is 0.12. A hit resets it even when
			// MakeTeleport declines to spawn.
			float roll = UnityEngine.Random.Range(0f, 1f);
			if (roll < powerChance)
			{
				MakeTeleport();
				powerChance = 0f;
			}
			else
			{
				powerChance += 0.03f;
			}
		}
	}

	public virtual void MakeTeleport()
	{
		// Skipped while the player is teleporting or in superMan; the single powerup is reused at
		// x 0, z dist.
		Stats stats = (Stats)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Stats));
		if (!stats.teleporting && !stats.superMan)
		{
			powerup.BroadcastMessage("Revive");
			powerup.transform.position = new Vector3(0f, 0f, dist);
			powerup.BroadcastMessage("ColourZone", playchunk - 1, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void AsteroidLaunch()
	{
		// The loop runs exactly once.
		for (int count = 1; count > 0; count--)
		{
			int offsetX = Mathf.FloorToInt(UnityEngine.Random.Range(-100, 100));
			Stats stats = (Stats)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Stats));
			// The z offset spans 0 to 10 times the player's speed past the next chunk start, e.g.
			// speed 200 gives up to 2000.
			int offsetZ = Mathf.FloorToInt(UnityEngine.Random.Range(0f, 2000f * stats.speed / 200f));
			asteroids[nextAsteroid].BroadcastMessage("Revive");
			asteroids[nextAsteroid].transform.position = new Vector3(offsetX, 0f, offsetZ + dist + 2000);
			// Indices wrap after 6, so only the first seven asteroids cycle and the array needs at
			// least seven entries.
			if (nextAsteroid >= 6)
			{
				nextAsteroid = 0;
			}
			else
			{
				nextAsteroid++;
			}
		}
	}

	public virtual void InGame()
	{
		// Places zone 0 chunk 2 as the opening stretch, then resets playchunk to 1.
		ChooseChunkLoad(2);
		playchunk = 1;
	}

	public virtual void OutGame()
	{
		// Moves every pooled clone back behind the start, one unit apart. It also parks the
		// asteroids and resets dist and playchunk. powerChance, groundNum and the pool counters
		// keep their values.
		int hiddenZ = -6000;
		foreach (List<GameObject> clones in objsClones)
		{
			foreach (GameObject clone in clones)
			{
				Vector3 position = clone.transform.position;
				position.z = hiddenZ;
				clone.transform.position = position;
				hiddenZ--;
			}
		}
		for (int i = 0; i < asteroids.Length; i++)
		{
			Vector3 asteroidPosition = asteroids[i].transform.position;
			asteroidPosition.z = -6000;
			asteroids[i].transform.position = asteroidPosition;
		}
		dist = -2000;
		playchunk = 1;
	}

	public virtual void StartZone2()
	{
		playchunk = 2;
	}

	public virtual void StartZone3()
	{
		playchunk = 3;
	}

	/// <summary>
	/// While set, every placed clone also gets SuperHeight.
	/// </summary>
	public virtual void SuperMan()
	{
		superMan = true;
	}

	public virtual void StopSuperMan()
	{
		superMan = false;
	}

	public virtual void Main()
	{
	}
}
