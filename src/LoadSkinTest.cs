/*
 * Builds the player's visible character from the saved "character" choice in PlayerPrefs (default
 * 0). It moves this object to the origin at z -55085 and spawns that entry of Skins there as its
 * child. It then broadcasts Equip with codes 0 to 4 for each item StatsTest has.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadSkinTest : MonoBehaviour
{
	public virtual void LoadSkin ()
	{
		// The saved value overwrites whatever SwitchChar stored, so it must be a valid index into
		// Skins.
		this.skinNum = PlayerPrefs.GetInt("character", 0);
		transform.position = Vector3.zero;
		var selfPos = transform.position;
		selfPos.z = -55085;
		transform.position = selfPos;
		var lvl = (storeLevel)GameObject.FindGameObjectWithTag("level").GetComponent(typeof(storeLevel));
		var skinStart = (GameObject)Instantiate(this.Skins[this.skinNum], Vector3.zero, Quaternion.identity);
		var pos = skinStart.transform.position;
		pos.z = -55085;
		skinStart.transform.position = pos;
		skinStart.transform.parent = transform;
		var stats = (StatsTest)GetComponent(typeof(StatsTest));
		if (stats.shoes) {
			BroadcastMessage("Equip", (object)0);
		}
		if (stats.snorkel) {
			BroadcastMessage("Equip", 1);
		}
		if (stats.armour) {
			BroadcastMessage("Equip", 2);
		}
		if (stats.wings) {
			BroadcastMessage("Equip", 3);
		}
		if (stats.halo) {
			BroadcastMessage("Equip", 4);
		}
	}

	public virtual void OutGame ()
	{
		BroadcastMessage("Die", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void SwitchChar (int character)
	{
		this.skinNum = character;
	}

	public virtual void Main ()
	{
	}

	public GameObject[] Skins = default(GameObject[]);

	public int skinNum = default(int);
}
