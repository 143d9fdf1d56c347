/*
 * Builds an endless track ahead of the player from chunks defined in text files, laying each chunk
 * down as four parts of 500 units along z. Start pools every prefab far behind the play area:
 * object clones, 15 meteors, one asteroid and four ground pieces per ground prefab. It then parses
 * each zone's chunk layouts and meteor spots from Resources text files into ObjLocs and MetLocs.
 * ChunkLoad places one part per call while the player is within 3000 units of dist. When a new
 * chunk begins, it picks the zone, type and chunk and places ground, decoration, meteors,
 * asteroids and possibly a power-up; on every part it moves pooled clones into place round-robin.
 * InGame, OutGame and the Zone methods reset the loader or switch the zone and meteor rate that
 * the next chunk start reads.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ChunkPartLoader : MonoBehaviour {
  public string puzName;
  public string fillerName;
  public string caveName;
  public string extenstion = ".txt";
  /// <summary>
  /// One ground prefab per zone index used by playchunk, plus index 3 for cave chunks; Start pools
  /// four of each.
  /// </summary>
  public GameObject[] ground;
  public GameObject[] objs;
  /// <summary>
  /// Chunk count for each chunk type (0 filler, 1 puzzle, 2 cave); both the file loops and the
  /// random chunk pick read it.
  /// </summary>
  public int[] chunksNumber;
  public int zoneNumber;
  public GameObject menu;


    /// <summary>
    /// Z where the next 500-unit part starts; it begins at -53000 and rises by 500 on each placed
    /// part.
    /// </summary>
    public int dist;
    /// <summary>
    /// Zone 0, 1 or 2; it is copied into lastZone only when a new chunk begins.
    /// </summary>
    public int playchunk;

    public GameObject[] asteroids;
    public GameObject asteroidObject;

    

    public GameObject power;
    public GameObject powerup;


    public int nextAsteroid;

    public float powerChance;


    public int groundNum;
    /// <summary>
    /// Indexed grounds[prefab][0..3]; groundNum walks the four pieces in turn, so a piece is moved
    /// again four chunks later.
    /// </summary>
    public    List<List<GameObject>> grounds = new List<List<GameObject>>();

    public List<List<List<List<List<int>>>>> optZoneChunks = new List<List<List<List<List<int>>>>>();

    public List<List<GameObject>> objsClones = new List<List<GameObject>>();
    /// <summary>
    /// Next clone to hand out in each pool; it wraps to 0 at that pool's objsMaxes entry.
    /// </summary>
    public int[] objsCounts;
    public int[] objsMaxes;

    public bool superMan;

    public int lastZone;
    public int lastChunk;
    public int lastType;

    /// <summary>
    /// Indexed [zone][type][chunk][part][group][row]: row 0 of a group holds only the pool index,
    /// and later rows hold x, y, z.
    /// </summary>
    public List<List<List<List<List<List<List<int>>>>>>> ObjLocs = new List<List<List<List<List<List<List<int>>>>>>>();
    /// <summary>
    /// Indexed [zone][type 0 or 1][chunk][row], with x, y, z in each row; cave chunks have no
    /// meteor data.
    /// </summary>
    public List<List<List<List<List<int>>>>> MetLocs = new List<List<List<List<List<int>>>>>();


    /// <summary>
    /// Part of the current chunk to place next, 0 to 3; 4 means the next call starts a new chunk.
    /// </summary>
    public int partNum;

    public Transform player;

    /// <summary>
    /// Drawn once per chunk, so all four parts of a chunk face the same side.
    /// </summary>
    public bool flip;
    

    public GameObject met;
    public GameObject metTail;
    public GameObject metShadow;
    public GameObject metImpact;

    /// <summary>
    /// Needs at least 15 slots; Start fills them and currentMet uses them round-robin.
    /// </summary>
    public ChunkMeteor[] mets;
    public int currentMet;
    /// <summary>
    /// Out of 5: each meteor row fires when Random.Range(0, 5) is below it, so 1, 2 and 3 give 20,
    /// 40 and 60 percent.
    /// </summary>
    public int metChance;

    public GameObject ast;
    public RndAst asteroid;
    public GameObject astTail;
    public GameObject astShadow;
    public GameObject astImpact;


    public MeteorControl shower;
    public Transform[] z1Deco;
    public Transform[] z2Deco;
    public Transform[] z3Deco;
    /// <summary>
    /// Shared cursor 0..7 into whichever zone's deco array is in use, so each of those arrays needs
    /// at least eight transforms.
    /// </summary>
    public int decoNum;
  

  /// <summary>
  /// Pools must exist before any ChunkLoad call, because ChunkLoad only moves clones and never
  /// instantiates them. Each parked clone takes its own z just below the last one, so none overlap.
  /// </summary>
  public virtual void Start() {
    player = GameObject.FindGameObjectWithTag("Player").transform;

    transform.parent = GameObject.FindGameObjectWithTag("pause").transform;

    Vector3 v3Pos = new Vector3(0, 0, -60000);
    
    for (int a = 0; a < objs.Length; a++) {
      objsClones.Add(new List<GameObject>());
      for (int i = 0; i < objsMaxes[a]; i++) {
        GameObject clone = (GameObject)Instantiate(objs[a], v3Pos, Quaternion.identity);
        v3Pos.z -= 1;
        clone.transform.parent = transform;
        objsClones[a].Add(clone);
      }
    } 

    // Fifteen meteors, each wired to its own tail, shadow and impact; the count matches the wrap
    // of currentMet in ChunkLoad.
    for (int i = 0; i < 15; i++) {
      GameObject metClone = (GameObject)Instantiate(met, v3Pos, Quaternion.identity);
      GameObject tailClone = (GameObject)Instantiate(metTail, v3Pos, Quaternion.identity);
      GameObject shadowClone = (GameObject)Instantiate(metShadow, v3Pos, Quaternion.identity);
      GameObject impactClone = (GameObject)Instantiate(metImpact, v3Pos, Quaternion.identity);
      v3Pos.z -= 1;
      metClone.transform.parent = transform;
      tailClone.transform.parent = transform;
      shadowClone.transform.parent = transform;
      impactClone.transform.parent = transform;
      ChunkMeteor cm = metClone.GetComponent<ChunkMeteor>();
      cm.SetTail(tailClone.GetComponent<MeteorTail>());
      cm.SetShadow(shadowClone.GetComponent<MeteorShadow>());
      cm.SetImpact(impactClone.GetComponent<MeteorImpact>());
      mets[i] = cm;
    }


    // The single asteroid gets its own z band 2500 below the meteors, with another 2500 before the
    // ground pieces.
    v3Pos.z -= 2500;
    GameObject astClone = (GameObject)Instantiate(ast, v3Pos, Quaternion.identity);
    GameObject astTailClone = (GameObject)Instantiate(astTail, v3Pos, Quaternion.identity);
    GameObject astShadowClone = (GameObject)Instantiate(astShadow, v3Pos, Quaternion.identity);
    GameObject astImpactClone = (GameObject)Instantiate(astImpact, v3Pos, Quaternion.identity);
    v3Pos.z -= 2500;
    astClone.transform.parent = transform;
    astTailClone.transform.parent = transform;
    astShadowClone.transform.parent = transform;
    astImpactClone.transform.parent = transform;
    RndAst ra = astClone.GetComponent<RndAst>();
    ra.SetTail(astTailClone.GetComponent<MeteorTail>());
    ra.SetShadow(astShadowClone.GetComponent<AstShadow>());
    ra.SetImpact(astImpactClone.GetComponent<MeteorImpact>());
    asteroid = ra;


    // partNum 4 makes the first ChunkLoad start a fresh chunk instead of continuing one.
    dist = -53000;
    partNum = 4;
    for (int i = 0; i < ground.Length; i++) {
      grounds.Add(new List<GameObject>());
      for (int j = 0; j < 4; j++) {
        GameObject piece = (GameObject)Instantiate(ground[i], v3Pos, Quaternion.identity);
        v3Pos.z -= 1;
        piece.transform.parent = transform;
        grounds[i].Add(piece);
      }
    }
        int chunkChoice = 0;
        int type = 0;
        int r = 0;

        // Parts load from Resources assets named prefix_zone_chunk_part, where the prefix is
        // fillerName, puzName or caveName by type; for example, puzzle zone 1, chunk 2, part 3
        // loads puzName + "_1_2_3".
        for (int i = 0; i < zoneNumber; i++) {
            ObjLocs.Add(new List<List<List<List<List<List<int>>>>>>());
            for (type = 0; type < 3; type++) {
                ObjLocs[i].Add(new List<List<List<List<List<int>>>>>());
                chunkChoice = 0;
                string textName = "";
                switch (type) {
                    case 0:
                        textName = fillerName + "_";
                        break;
                    case 1:
                        textName = puzName + "_";
                        break;
                    case 2:
                        textName = caveName + "_";
                        break;
                    default: break;
                }
                while (chunkChoice < chunksNumber[type]) {
                    ObjLocs[i][type].Add(new List<List<List<List<int>>>>());
                    int j = 0;
                    while (j < 4) {
                        ObjLocs[i][type][chunkChoice].Add(new List<List<List<int>>>());
                        // A missing or malformed file is printed and skipped. Its part list stays
                        // empty or keeps the groups parsed before the error, and later parts still
                        // load.
                        try {
                            TextAsset textObj = (TextAsset)Resources.Load(textName + i + "_" + chunkChoice + "_" + j);
                            string contents = textObj.text;
                            string[] textLines = null;
                            int poolIndex = 0;
                            int lineCount = 0;
                            string[] entries = null;
                            r = 0;
                            // Groups are separated by '_'. A group needs at least three lines
                            // (pool line, count, one position), or it is skipped without using an
                            // index r.
                            string[] parents = contents.Split(new char[] { "_"[0] });
                            foreach (string strPart in parents) {
                                textLines = strPart.Split(new char[] { "\n"[0] });
                                if (textLines.Length < 3) {
                                    continue;
                                }

                                // The first character of the pool line is dropped before parsing.
                                // Lines 'p2', '2', '5,0,100', '-5,0,300' become
                                // [[2],[5,0,100],[-5,0,300]]. The count line decides how many rows
                                // are read, so it must not exceed the lines present.
                                poolIndex = int.Parse(textLines[0].Substring(1));
                                ObjLocs[i][type][chunkChoice][j].Add(new List<List<int>>());
                                ObjLocs[i][type][chunkChoice][j][r].Add(new List<int>());
                                ObjLocs[i][type][chunkChoice][j][r][0].Add(poolIndex);
                                lineCount = int.Parse(textLines[1]);
                                for (int l = 2; l < lineCount + 2; l++) {
                                    entries = textLines[l].Split(new char[] { ","[0] });
                                    ObjLocs[i][type][chunkChoice][j][r].Add(new List<int>());
                                    // Row l-1 holds text line l, which keeps row 0 free for the
                                    // pool index.
                                    ObjLocs[i][type][chunkChoice][j][r][l - 1].Add(int.Parse(entries[0]));
                                    ObjLocs[i][type][chunkChoice][j][r][l - 1].Add(int.Parse(entries[1]));
                                    ObjLocs[i][type][chunkChoice][j][r][l - 1].Add(int.Parse(entries[2]));
                                }
                                r++;

                            }
                        } catch (System.Exception e) {
                            print("broken_" + textName + i + "_" + chunkChoice + "_" + j);
                            print(e.StackTrace);
                            print(e.Message);
                        }
                        j++;
                    }
                    chunkChoice++;
                }
            }
        }


    chunkChoice = 0;
    type = 0;

    for (int i = 0; i < zoneNumber; i++) {
      MetLocs.Add(new List<List<List<List<int>>>>());
      // Meteor data loads only for types 0 and 1, and type 2 chunks never read MetLocs.
      for (type = 0; type < 2; type++) {
        MetLocs[i].Add(new List<List<List<int>>>());
        chunkChoice = 0;
        while (chunkChoice < chunksNumber[type]) {
          MetLocs[i][type].Add(new List<List<int>>());
          try {
            // Meteor files are named met_zone_chunk_type, with the type last, unlike the part
            // files.
            TextAsset textObj = (TextAsset)Resources.Load("met_" + i + "_" + chunkChoice + "_" + type);
            string contents = textObj.text;
            string[] entries = null;
            string[] textLines = contents.Split(new char[] { "\n"[0] });
            // A file with no newline leaves an empty row list and moves on to the next chunk.
            if (textLines.Length < 2) {
              chunkChoice++;
              continue;
            }
            r = 0;
            for (int j = 0; j < textLines.Length; j++) {
              entries = textLines[j].Split(new char[] { ","[0] });
              // Reading stops at the first line whose first field is empty, such as a trailing
              // blank line. Rows are indexed by line number, so an earlier empty line ends the
              // list at that point.
              if (entries[0] == string.Empty) {
                break;
              }
              MetLocs[i][type][chunkChoice].Add(new List<int>());
              MetLocs[i][type][chunkChoice][j].Add(int.Parse(entries[0]));
              MetLocs[i][type][chunkChoice][j].Add(int.Parse(entries[1]));
              MetLocs[i][type][chunkChoice][j].Add(int.Parse(entries[2]));
              r++;
            }
          } catch (System.Exception e) {
            print("broken" + i + "," + type + "," + chunkChoice);
            print(e.StackTrace);
            print(e.Message);
          }
          chunkChoice++;
        }
      }
    }
    // The power-up is made once here, and MakeTeleport reuses it.
    powerup = (GameObject)Instantiate(power, new Vector3(0, 0, -60000), Quaternion.identity);
    }

    /// <summary>
    /// Places one part per call, but only when player.z + 3000 is past dist. With dist at -53000, a
    /// player at z -55000 gets a part (-52000 is past it), while one at -56500 does not.
    /// </summary>
    public virtual void ChunkLoad()
    {
      if (player.position.z + 3000 <= dist) return;
        int randChunk = 0;
        // Chunk-level choices happen only here, so changes of zone and type wait until the current
        // chunk's four parts are placed.
        if (partNum == 4) {
            flip = Random.Range(0, 2) == 0;

            lastZone = playchunk;
            // Type 2 must come up twice in a row, so caves come with chance 1/9, and filler and
            // puzzle with 4/9 each.
            lastType = Random.Range(0, 3);
            if (lastType == 2) lastType = Random.Range(0, 3);
            if (lastType != 2) {
                // Ground and decoration both key off the chunk start: the ground goes at dist, and
                // two decorations go at dist + 1000, the middle of the 2000-unit chunk.
                grounds[lastZone][groundNum].transform.position = new Vector3(grounds[lastZone][groundNum].transform.position.x,grounds[lastZone][groundNum].transform.position.y, dist);
                if (lastZone ==0){
                    // The first decoration gets x scale -1; the second keeps its x scale but moves
                    // to x 1. Each gets a random z scale sign, and the other two zones repeat this
                    // pattern.
                    z1Deco[decoNum].transform.position = new Vector3(z1Deco[decoNum].transform.position.x,z1Deco[decoNum].transform.position.y, dist +1000);
                    z1Deco[decoNum].transform.localScale = new Vector3(-1, z1Deco[decoNum].transform.localScale.y, (Random.Range(0,2) == 1)? 1 : -1);
                    decoNum++;
                    if (decoNum > 7) decoNum = 0;

                    
                    z1Deco[decoNum].transform.position = new Vector3(z1Deco[decoNum].transform.position.x,z1Deco[decoNum].transform.position.y, dist +1000);
                    z1Deco[decoNum].transform.position = new Vector3(1,z1Deco[decoNum].transform.position.y,z1Deco[decoNum].transform.position.z);
                    z1Deco[decoNum].transform.localScale = new Vector3(z1Deco[decoNum].transform.localScale.x, z1Deco[decoNum].transform.localScale.y, (Random.Range(0,2) == 1)? 1 : -1);
                    decoNum++;
                    if (decoNum > 7) decoNum = 0;
                }
                else if (lastZone ==1){
                    z2Deco[decoNum].transform.position = new Vector3(z2Deco[decoNum].transform.position.x,z2Deco[decoNum].transform.position.y, dist +1000);
                    z2Deco[decoNum].transform.localScale = new Vector3(-1, z2Deco[decoNum].transform.localScale.y, (Random.Range(0,2) == 1)? 1 : -1);
                    decoNum++;
                    if (decoNum > 7) decoNum = 0;

                    
                    z2Deco[decoNum].transform.position = new Vector3(z2Deco[decoNum].transform.position.x,z2Deco[decoNum].transform.position.y, dist +1000);
                    z2Deco[decoNum].transform.position = new Vector3(1,z2Deco[decoNum].transform.position.y,z2Deco[decoNum].transform.position.z);
                    z2Deco[decoNum].transform.localScale = new Vector3(z2Deco[decoNum].transform.localScale.x, z2Deco[decoNum].transform.localScale.y, (Random.Range(0,2) == 1)? 1 : -1);
                    decoNum++;
                    if (decoNum > 7) decoNum = 0;
                }
                else {
                    z3Deco[decoNum].transform.position = new Vector3(z3Deco[decoNum].transform.position.x,z3Deco[decoNum].transform.position.y, dist +1000);
                    z3Deco[decoNum].transform.localScale = new Vector3(-1, z3Deco[decoNum].transform.localScale.y, (Random.Range(0,2) == 1)? 1 : -1);
                    decoNum++;
                    if (decoNum > 7) decoNum = 0;

                    
                    z3Deco[decoNum].transform.position = new Vector3(z3Deco[decoNum].transform.position.x,z3Deco[decoNum].transform.position.y, dist +1000);
                    z3Deco[decoNum].transform.position = new Vector3(1,z3Deco[decoNum].transform.position.y,z3Deco[decoNum].transform.position.z);
                    z3Deco[decoNum].transform.localScale = new Vector3(z3Deco[decoNum].transform.localScale.x, z3Deco[decoNum].transform.localScale.y, (Random.Range(0,2) == 1)? 1 : -1);
                    decoNum++;
                    if (decoNum > 7) decoNum = 0;
                }
            }
            else {
                // Cave chunks use ground prefab 3 and place no decoration.
                grounds[3][groundNum].transform.position = new Vector3(grounds[3][groundNum].transform.position.x,grounds[3][groundNum].transform.position.y, dist);
            }

            groundNum++;
            if (groundNum > 3) groundNum = 0;


            partNum = 0;
            while (true) {
                // The draw repeats until it differs from lastChunk, so each type needs at least
                // two chunks, or a lastChunk outside its range, for the loop to end.
                randChunk = Mathf.FloorToInt(Random.Range(0, chunksNumber[lastType]));
                if (randChunk != lastChunk) {
                    break;
                }
            }
            // The teleport power-up comes at a chunk's start, its chance growing 0.03 a chunk until
            // it comes.
            if (Random.Range(0f, 1f) < powerChance) { MakeTeleport(); powerChance = 0; }
            else powerChance += 0.03f;
            if (lastType != 2) {
                // Meteors, asteroids and showers are only rolled for filler and puzzle chunks.
                if (MetLocs[lastZone][lastType][randChunk].Count >= 0) {
                    for (int i = 0; i < MetLocs[lastZone][lastType][randChunk].Count; i++)
                        if (Random.Range(0, 5) < metChance) {
                            // currentMet steps from 0 to 14 and back to 0, reusing the oldest
                            // meteor once all fifteen are out.
                            mets[currentMet].Strike(MetLocs[lastZone][lastType][randChunk][i]);
                            mets[currentMet].SetZone(lastZone);
                            currentMet = (currentMet <= 13) ? currentMet + 1 : 0;
                        }
                }
                // The range shrinks by zone: 10 for zone 0, 5 for zone 1 and 10/3 = 3 for zone 2.
                // A 0 sends one asteroid at x in [-150, 150) and z 200 to 1799 past dist, while 1
                // or 2 launches a shower. Zone 0 gives 10% and 20%, zone 1 gives 20% and 40%, and
                // zone 2 always gets one of the two.
                int astNum = Random.Range(0,10/ (lastZone + 1));
                if (astNum == 0) {
                    List<int> coords = new List<int>();
                    coords.Add(Random.Range(-150, 150));
                    coords.Add(0);
                    coords.Add(dist + Random.Range(200, 1800));
                    this.asteroid.Strike(coords);
                    this.asteroid.SetZone(lastZone);
                } else if (astNum <= 2) {
                    shower.SetZone(lastZone);
                    shower.Launch(dist);
                }
            }
        }
        else randChunk = lastChunk;
        
        lastChunk = randChunk;
        // Each group names one pool, and each of its rows takes the next clone from it. A part
        // with more rows of one pool than objsMaxes reuses clones already placed.
        for (int k = 0; k < ObjLocs[lastZone][lastType][randChunk][partNum].Count; k++) {
            int index = ObjLocs[lastZone][lastType][randChunk][partNum][k][0][0];
            for (int i = 1; i < ObjLocs[lastZone][lastType][randChunk][partNum][k].Count; i++) {
                int x = ObjLocs[lastZone][lastType][randChunk][partNum][k][i][0];
                int y = ObjLocs[lastZone][lastType][randChunk][partNum][k][i][1];
                int z = ObjLocs[lastZone][lastType][randChunk][partNum][k][i][2];
                // Each clone gets 'Right', then its x, then 'Right' or 'Left' by flip, then y and
                // z; the file's z is relative to this part's start, dist.
                objsClones[index][objsCounts[index]].BroadcastMessage("Right");
                objsClones[index][objsCounts[index]].transform.position = new Vector3(x, objsClones[index][objsCounts[index]].transform.position.y, objsClones[index][objsCounts[index]].transform.position.z);
                if (flip)
                    objsClones[index][objsCounts[index]].BroadcastMessage("Right");
                else objsClones[index][objsCounts[index]].BroadcastMessage("Left");
                objsClones[index][objsCounts[index]].transform.position = new Vector3(objsClones[index][objsCounts[index]].transform.position.x, y, objsClones[index][objsCounts[index]].transform.position.z);
                objsClones[index][objsCounts[index]].transform.position = new Vector3(objsClones[index][objsCounts[index]].transform.position.x, objsClones[index][objsCounts[index]].transform.position.y, z + dist);
                objsClones[index][objsCounts[index]].BroadcastMessage("Revive");
                // Cave objects get zone 3 instead of the zone index.
                if (lastType == 2)objsClones[index][objsCounts[index]].BroadcastMessage("SetZone", 3, SendMessageOptions.DontRequireReceiver);

                else objsClones[index][objsCounts[index]].BroadcastMessage("SetZone", lastZone, SendMessageOptions.DontRequireReceiver);
                if (superMan) objsClones[index][objsCounts[index]].BroadcastMessage("SuperHeight");
                objsCounts[index]++;
                if (objsCounts[index] >= objsMaxes[index]) objsCounts[index] = 0;
            }
        }
        // Each part covers 500 units, so a four-part chunk spans 2000.
        dist += 500;
        partNum++;
    }




  

  /// <summary>
  /// Returns early while the player's StatsTest shows teleporting or superMan; ChunkLoad still
  /// resets powerChance in that case. Otherwise the single power-up is revived at x 0 at the
  /// current chunk start and coloured by playchunk.
  /// </summary>
  public virtual void MakeTeleport()
  {
        StatsTest st = (StatsTest)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(StatsTest));
        if (st.teleporting || st.superMan) return;
        powerup.BroadcastMessage("Revive");
        powerup.transform.position = new Vector3(0, 0, dist);
        powerup.BroadcastMessage("ColourZone",playchunk,SendMessageOptions.DontRequireReceiver);
    }

  /// <summary>
  /// Five calls cover the first chunk's four parts and the first part of the next, 2500 units in
  /// all. Each call only places its part if the player is already within range.
  /// </summary>
  public virtual void InGame()
  {
    playchunk = 0;
    metChance = 1;
    ChunkLoad();
    ChunkLoad();
    ChunkLoad();
    ChunkLoad();
    ChunkLoad();
  }
  /// <summary>
  /// Only pooled object clones are parked, each at its own z from -600000 downward; ground,
  /// decorations, meteors, the asteroid and the power-up stay where they are. partNum 4 and dist
  /// -53000 make the next ChunkLoad start fresh, as after Start.
  /// </summary>
  public virtual void OutGame()
  {
        partNum = 4;

        float startZ = -600000;
        foreach (List<GameObject> toAlterArray in objsClones) {
            foreach (GameObject toAlter in toAlterArray) {

                toAlter.transform.position = new Vector3(toAlter.transform.position.x, toAlter.transform.position.y, startZ);
                startZ--;
            }
        }
        dist = -53000;
        playchunk = 0;
  }
  /// <summary>
  /// Zone changes take effect at the next chunk start, when playchunk is copied to lastZone;
  /// metChance is also read only at chunk starts.
  /// </summary>
  public virtual void Zone2()
  {
        playchunk = 1;
        metChance = 2;
  }
  public virtual void Zone3()
  {
        playchunk = 2;
        metChance = 3;
  }
  public virtual void SetMetChance(int chance) { metChance = chance; }
  /// <summary>
  /// superMan is read for each clone placed, and SuperHeight is sent while it is set.
  /// </summary>
  public virtual void SuperMan() { superMan = true; }
  public virtual void StopSuperMan() { superMan = false; }
  /// <summary>
  /// Destroying the loader also removes the clones Start parented to it.
  /// </summary>
  public virtual void KillLoader() { Destroy(gameObject); }
  public virtual void Main() {

  }

  
}
