/*
 * Calls EnterCave on the player's StatsTest whenever any collider enters this trigger; that
 * StatsTest is found once in Start.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class CaveChunk : MonoBehaviour {
	public StatsTest playerStats;

	public void Start () {
		playerStats = (StatsTest) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(StatsTest));
	}

	public void OnTriggerEnter(){
		playerStats.EnterCave();
	}
}
