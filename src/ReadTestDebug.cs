/*
 * Builds the menu and pools of level objects, ground tiles, asteroids and a powerup at startup,
 * reads chunk layouts from text resources, then moves those pooled objects ahead of the player to
 * stream the level. Start must run first, because it fills objsClones, grounds and optZoneChunks,
 * which ChunkLoad and ChooseChunkLoad index. Each chunk load advances dist by 2000, moves the next
 * of four ground tiles there and places pooled clones at the chunk's offsets. playchunk, set by
 * InGame, OutGame and the StartZone methods, selects the zone's ground, layouts, colouring and
 * asteroid count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;

[System.Serializable]
public class ReadTestDebug : MonoBehaviour
{
    public string puzName;
    public string fillerName;
    public string caveName;
    public string extenstion;
    /// <summary>
    /// Ground prefabs indexed by zone; ground[0] also serves as the menu backdrop.
    /// </summary>
    public GameObject[] ground;
    /// <summary>
    /// Prefabs indexed by the object id read from the layout files; objsMaxes must have at least as
    /// many entries.
    /// </summary>
    public GameObject[] objs;
    public int chunksNumber;
    public int zoneNumber;
    public GameObject menu;
    public GameObject play;
    public GameObject shop;
    public GameObject credits;
    public GameObject achieve;
    /// <summary>
    /// World z of the most recently placed chunk; it starts at -2000, so the first load puts the
    /// first chunk at 0.
    /// </summary>
    public int dist;
    /// <summary>
    /// Current zone index. ChunkLoad needs it below zoneNumber, because it indexes grounds and
    /// optZoneChunks with it.
    /// </summary>
    public int playchunk;
    public GameObject[] asteroids;
    public GameObject asteroidObject;
    public GameObject power;
    public GameObject powerup;
    public int nextAsteroid;
    public float powerChance;
    /// <summary>
    /// Position in the ring of four ground tiles; zones share it, and it wraps from 3 back to 0.
    /// </summary>
    public int groundNum;

    public List<List<GameObject>> grounds;
    /// <summary>
    /// Indexed as [zone][chunk][group]: entry 0 of a group holds the prefab id, and each later
    /// entry holds x, y, z.
    /// </summary>
    public List<List<List<List<List<int>>>>> optZoneChunks;
    public List<List<GameObject>> objsClones;
    /// <summary>
    /// Next pooled clone to hand out per prefab; wraps at objsMaxes, so the oldest clone is reused.
    /// </summary>
    public int[] objsCounts;
    public int[] objsMaxes;
    public bool superMan;
    public int lastZone;
    public int lastChunk;

    public List<List<List<List<List<List<List<int>>>>>>> ObjLocs;
    public ReadTestDebug()
    {
        extenstion = ".txt";
        grounds = new List<List<GameObject>>();
        optZoneChunks = new List<List<List<List<List<int>>>>>();
        objsClones = new List<List<GameObject>>();
        ObjLocs = new List<List<List<List<List<List<List<int>>>>>>>();
    }

    public virtual void Start()
    {
        // A GameObject tagged "pause" must exist when Start runs, or this line throws.
        transform.parent = GameObject.FindGameObjectWithTag("pause").transform;
        Vector3 position = new Vector3(0, 0, -6000);

        for (int i = 0; i < (objs).Length; i++)
        {
            objsClones.Add(new List<GameObject>());
            for (int j = 0; j < objsMaxes[i]; j++)
            {
                // Spare clones are parked behind the level starting at z -6000. Each one is one
                // unit further back, so no two overlap.
                GameObject clone = (GameObject)(Instantiate(objs[i], position, Quaternion.identity));
                position.z--;
                clone.transform.parent = transform;
                objsClones[i].Add(clone);
            }
        }
        dist = -2000;

        menu = (GameObject)(Instantiate(ground[0]));
        menu.transform.parent = transform;
        DontDestroyOnLoad(menu);

        GameObject playButton = (GameObject)(Instantiate(play));

        playButton.transform.parent = menu.transform;
        Vector3 playPosition = playButton.transform.position;

        // Only z is forced to 0, in world space, after parenting; x and y stay at the prefab's
        // values.
        playPosition.z = 0;
        playButton.transform.position = playPosition;
        DontDestroyOnLoad(playButton);
        GameObject shopButton = (GameObject)(Instantiate(shop));
        shopButton.transform.parent = menu.transform;

        GameObject achieveButton = (GameObject)(Instantiate(achieve));
        achieveButton.transform.parent = menu.transform;
        DontDestroyOnLoad(shopButton);
        GameObject creditsButton = (GameObject)(Instantiate(credits));
        creditsButton.transform.parent = menu.transform;

        Vector3 creditsPosition = creditsButton.transform.position;

        creditsPosition.x = 40;
        creditsButton.transform.position = creditsPosition;
        DontDestroyOnLoad(creditsButton);

        for (int i = 0; i < zoneNumber; i++)
        {
            grounds.Add(new List<GameObject>());
            // Four tiles per zone match the wrap of groundNum at 3.
            for (int j = 0; j < 4; j++)
            {
                GameObject groundClone = (GameObject)(Instantiate(ground[i], position, Quaternion.identity));
                position.z--;
                groundClone.transform.parent = transform;
                grounds[i].Add(groundClone);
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
                    // For zone 1, chunk 2 this loads resource "fill_1_2_0".
                    TextAsset textAsset = (TextAsset)(Resources.Load("fill_" + zone + "_" + chunk + "_" + 0));
                    string theText = textAsset.text;
                    string[] objLoc = null;
                    int objName;
                    int objtotal;
                    string[] splitLine;
                    int t = 0;
                    string[] splitLines = theText.Split(new []{"_".ToCharArray()[0]});
                    foreach (var splitMe in splitLines)
                    {
                        objLoc = splitMe.Split(new[] {"\n".ToCharArray()[0]});
                        // Short sections are skipped without advancing t, so group indexes stay
                        // contiguous.
                        if (objLoc.Length < 3)
                            continue;
                        objName = UnityBuiltins.parseInt(objLoc[0].Substring(1));
                        optZoneChunks[zone][chunk].Add(new List<List<int>>());
                        optZoneChunks[zone][chunk][t].Add(new List<int>());
                        optZoneChunks[zone][chunk][t][0].Add(objName);
                        objtotal = UnityBuiltins.parseInt(objLoc[1]);
                        // If the count exceeds the lines present, the exception is caught below
                        // and the groups parsed so far remain.
                        for (int i = 2; i < objtotal + 2; i++)
                        {
                            splitLine = objLoc[i].Split(new[] {",".ToCharArray()[0]});
                            optZoneChunks[zone][chunk][t].Add(new List<int>());
                            // Entry index is i - 1 because entry 0 holds the prefab id; the line
                            // at i = 2 becomes entry 1.
                            optZoneChunks[zone][chunk][t][i - 1].Add(UnityBuiltins.parseInt(splitLine[0]));
                            optZoneChunks[zone][chunk][t][i - 1].Add(UnityBuiltins.parseInt(splitLine[1]));
                            optZoneChunks[zone][chunk][t][i - 1].Add(UnityBuiltins.parseInt(splitLine[2]));
                        }
                        t++;
                    }
                }
                catch (Exception e)
                {
                    print("broken" + zone + "," + chunk);
                    print(e.StackTrace);
                    print(e.Message);
                }

                print(zone + " " + chunk);
            }
        }
        int slot = 0;
        // The array's length comes from the inspector; each slot is replaced by a fresh instance.
        // AsteroidLaunch cycles indexes 0 to 19, so it needs at least 20 slots.
        foreach (var placeholder in asteroids)
        {
            asteroids[slot] = (GameObject) (Instantiate(asteroidObject, new Vector3(0, 0, 0), Quaternion.identity));
            asteroids[slot].transform.parent = transform;
            slot++;
        }
        powerup = (GameObject) (Instantiate(power, new Vector3(0, 0, -6000), Quaternion.identity));
        print("ChunkLoaderEnd");
    }

    public virtual void ChooseChunkLoad(int chunk)
    {
        // Picks the side message for every clone in this chunk, at even odds.
        bool right = !(UnityEngine.Random.Range(0, 1.0f) < 0.5f);
        float zone = 0;

        dist += 2000;
        // Moves the oldest of zone 0's four tiles forward instead of creating a new one.
        Vector3 position = grounds[0][groundNum].transform.position;

        position.z = dist;
        grounds[0][groundNum].transform.position = position;
        groundNum++;
        if (groundNum > 3) groundNum = 0;
        // zone is always 0, so this always reads zone 0. The ground tile comes from grounds[0], not
        // the current zone.
        for (int i = 0; i < optZoneChunks[(int) zone][chunk].Count; i++)
        {
            int objName = optZoneChunks[(int) zone][chunk][i][0][0];
                //gets he name given to the file during level creation (refers to a prefab)

            for (int j = 1; j < optZoneChunks[(int) zone][chunk][i].Count; j++)
            {
                int locx, locy, locz;

                locx = optZoneChunks[(int) zone][chunk][i][j][0];
                locy = optZoneChunks[(int) zone][chunk][i][j][1];
                locz = optZoneChunks[(int) zone][chunk][i][j][2];
                // "Right" is always sent before x is written, and the chosen side after, so a
                // clone set to Left still receives Right first.
                objsClones[objName][objsCounts[objName]].BroadcastMessage("Right");
                position = objsClones[objName][objsCounts[objName]].transform.position;

                position.x = locx;
                objsClones[objName][objsCounts[objName]].transform.position = position;
                if (right)
                    objsClones[objName][objsCounts[objName]].BroadcastMessage("Right");
                else
                    objsClones[objName][objsCounts[objName]].BroadcastMessage("Left");
                position = objsClones[objName][objsCounts[objName]].transform.position;

                position.y = locy;
                objsClones[objName][objsCounts[objName]].transform.position = position;
                position = objsClones[objName][objsCounts[objName]].transform.position;

                // Layout z is relative to the chunk start; with dist 4000 and locz 150 the clone
                // lands at z 4150.
                position.z = locz + dist;
                objsClones[objName][objsCounts[objName]].transform.position = position;
                objsClones[objName][objsCounts[objName]].        BroadcastMessage("Revive");
                if (superMan)
                    objsClones[objName][objsCounts[objName]].BroadcastMessage("SuperHeight");
                // When a chunk needs more clones than the pool has, earlier ones are moved again:
                // with objsMaxes 3, five placements use clones 0, 1, 2, 0, 1.
                objsCounts[objName]++;
                if (objsCounts[objName] >= objsMaxes[objName])
                    objsCounts[objName] = 0;
            }
        }
    }

    public virtual void ChunkLoad()
    {
        // Launches asteroids on about 99.9% of calls, before the distance check, so it also
        // happens on calls that load no chunk.
        if (!(UnityEngine.Random.Range(0, 1.0f) <= 0.001f))
            AsteroidLaunch();

        // Loads only while the last chunk is under 4000 ahead: with dist 6000 and the player at z
        // 2500, 6500 > 6000 loads another.
        if (!(GameObject.FindGameObjectWithTag("Player").transform.position.z + 4000 > dist))
            return;

        GameObject.FindGameObjectWithTag("Player").SendMessage("SpeedUp");
        bool right = !(UnityEngine.Random.Range(0, 1.0f) < 0.5f);
        int chunkNum = 0;
      

        // Redraws until the chunk differs from the last one modulo chunksNumber; chunksNumber must
        // be at least 2 or this never ends.
        while (true)
        {
            chunkNum = Mathf.FloorToInt(UnityEngine.Random.Range(0, chunksNumber*2f));
            if (chunkNum%chunksNumber != lastChunk%chunksNumber)
                break;
        }
        lastChunk = chunkNum;

        // Draws below chunksNumber give zone < 1 and fall through to zone 0. Only draws above
        // chunksNumber give zone > 1; with chunksNumber 4, draw 6 gives 1.5.
        float zone = UnityBuiltins.parseFloat(chunkNum) / chunksNumber;
        print(chunkNum);
        chunkNum %= chunksNumber;
        // After a zone-0 chunk, lastZone is 0 and the next chunk always uses playchunk. A draw of
        // exactly chunksNumber gives zone 1 and can also take the zone-0 branch.
        if (zone > 1 || lastZone == 0)
            {
                zone = playchunk;
            }
            else
            {
                zone = 0;
                // With chunksNumber 4 and playchunk 2, draw 3 becomes 1 and then 4; the result
                // must stay below chunksNumber to index a chunk.
                chunkNum = Mathf.FloorToInt(chunkNum/2);
                if (playchunk == 2)
                {
                    chunkNum += 3;
                }
                if (playchunk == 3)
                {
                    chunkNum += 5;
                }
            }

        print(chunkNum);
        lastZone = Mathf.FloorToInt(zone);
        dist += 2000;
        // Unlike ChooseChunkLoad, the ground tile comes from the current zone's ring.
        Vector3 position = grounds[playchunk][groundNum].transform.position;

        position.z = dist;

        grounds[playchunk][groundNum].transform.position = position;

        groundNum++;
        if (groundNum > 3) groundNum = 0;

        for (int i = 0; i < optZoneChunks[(int)zone][chunkNum].Count; i++)
        {
            int objName = optZoneChunks[(int) zone][chunkNum][i][0][0]; //gets he name given to the file during level creation (refers to a prefab)

            for (int j = 1; j < optZoneChunks[(int)zone][chunkNum][i].Count; j++)
            {
                int locx, locy, locz;

                locx = optZoneChunks[(int) zone][chunkNum][i][j][0];
                locy = optZoneChunks[(int) zone][chunkNum][i][j][1];
                locz = optZoneChunks[(int) zone][chunkNum][i][j][2];
                objsClones[objName][objsCounts[objName]].BroadcastMessage("Right");
                position = objsClones[objName][objsCounts[objName]].transform.position;

                position.x = locx;
                objsClones[objName][objsCounts[objName]].transform.position = position;
                if (right)
                    objsClones[objName][objsCounts[objName]].BroadcastMessage("Right");
                else
                    objsClones[objName][objsCounts[objName]].BroadcastMessage("Left");
                position = objsClones[objName][objsCounts[objName]].transform.position;

                position.y = locy;
                objsClones[objName][objsCounts[objName]].transform.position = position;
                position = objsClones[objName][objsCounts[objName]].transform.position;

                position.z = locz + dist;
                objsClones[objName][objsCounts[objName]].transform.position = position;
                objsClones[objName][objsCounts[objName]].        BroadcastMessage("Revive");
                // Sends the zone as playchunk - 1, so zone 1 sends 0; clones without a receiver
                // ignore it.
                objsClones[objName][objsCounts[objName]].BroadcastMessage("ColourZone", playchunk - 1, SendMessageOptions.DontRequireReceiver);
                if (superMan)
                    objsClones[objName][objsCounts[objName]].BroadcastMessage("SuperHeight");
                objsCounts[objName]++;
                if (objsCounts[objName] >= objsMaxes[objName])
                    objsCounts[objName] = 0;
            }
        }
        MonoBehaviour.print(zone + "," + chunkNum);
        float roll = UnityEngine.Random.Range(0, 1.0f);

        // Each chunk without a powerup raises the chance by 0.03: from 0, the tenth chance is 0.3,
        // and past 33 misses it is certain. It resets even if MakeTeleport declines.
        if (!(roll >= powerChance))
        {
            MakeTeleport();
            powerChance = 0;
        }
        else
            powerChance += 0.03f;
    }

    public virtual void MakeTeleport()
    {
        // The player must carry a StatsTest component, or playerStats is null here.
        StatsTest playerStats = (StatsTest)(GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(  StatsTest)));

        if (playerStats.teleporting || playerStats.superMan)
            return;
        powerup.BroadcastMessage("Revive");
        // Puts the powerup at the start of the chunk just placed, centred on x and y.
        powerup.transform.position = new Vector3(0, 0, dist);
        powerup.BroadcastMessage("ColourZone", playchunk - 1, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void AsteroidLaunch()
    {
        // Launches one asteroid per zone level: 1 in zone 1, 3 in zone 3.
        for (int i = playchunk; i > 0; i--)
        {
            // The integer overload excludes the maximum, so x runs from -100 to 99.
            int x = Mathf.FloorToInt(UnityEngine.Random.Range(-100, 100));
            StatsTest playerStats = (StatsTest) (GameObject.FindGameObjectWithTag("Player").GetComponent(typeof (StatsTest)));
            // The range scales with player speed; speed 200 allows up to 2000 past the chunk start
            // ahead of dist.
            int range = Mathf.FloorToInt(UnityEngine.Random.Range(0f, 2000*playerStats.speed/200));
            asteroids[nextAsteroid].BroadcastMessage("Revive");
            asteroids[nextAsteroid].transform.position = new Vector3(x, 0, range + dist + 2000);
            if (nextAsteroid >= 19)
                nextAsteroid = 0;
            else
                nextAsteroid++;
        }
    }

    public virtual void InGame()
    {
        // Places chunk 2 of zone 0 first, then sets the zone to 1 for later ChunkLoad calls.
        ChooseChunkLoad(2);
        playchunk = 1;
    }

    public virtual void OutGame()
    {
        // Parks clones as Start did, each one unit further back from -6000. Ground tiles, powerup,
        // groundNum, lastZone and powerChance keep their values.
        int smallerGround = -6000;

        foreach (List<GameObject> clones in objsClones)
        {
            foreach (GameObject clone in clones)
            {
                Vector3 position = clone.transform.position;

                position.z = smallerGround;
                clone.transform.position = position;
                smallerGround--;
            }
        }
        foreach (var asteroid in asteroids)
        {
            Vector3 position = asteroid.transform.position;

            position.z = -6000;
            asteroid.transform.position = position;
        }
        // Resetting dist makes the next load place its chunk at 0 again.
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

    public virtual void SuperMan()
    {
        // Affects only clones placed after this call, which receive "SuperHeight"; MakeTeleport
        // separately checks the player's own flag.
        superMan = true;
    }

    public virtual void StopSuperMan()
    {
        superMan = false;
    }
    public virtual void KillLoader()
    {
        // Destroying this object also destroys its children: the pooled clones, ground tiles,
        // asteroids and menu.
        Destroy(gameObject);
    }
}
