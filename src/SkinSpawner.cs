/*
 * Spawns the entry of Skins that SwitchChar last selected under this object at the origin with z
 * -85. It then broadcasts Equip with codes 0 to 4 for each item flag set on the Stats component.
 */
using System;
using UnityEngine;

[Serializable]
public class SkinSpawner : MonoBehaviour
{
	public virtual void LoadSkin ()
	{
		print("start");
		transform.position = Vector3.zero;
		var selfPos = transform.position;
		selfPos.z = -85;
		transform.position = selfPos;
		var lvl = (storeLevel)GameObject.FindGameObjectWithTag("level").GetComponent(typeof(storeLevel));
		var skinStart = (GameObject)Instantiate(this.Skins[this.skin], Vector3.zero, Quaternion.identity);
		var pos = skinStart.transform.position;
		pos.z = -85;
		skinStart.transform.position = pos;
		skinStart.transform.parent = transform;
		var stats = (Stats)GetComponent(typeof(Stats));
		if (stats.shoes) {
			// The cast makes 0 bind to the object overload; a bare literal 0 converts to
			// SendMessageOptions and would pick that overload instead.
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

	public virtual void SwitchChar (int skinIndex)
	{
		this.skin = skinIndex;
	}

	public virtual void Main ()
	{
	}

	public GameObject[] Skins = default(GameObject[]);

	public int skin = default(int);
}
