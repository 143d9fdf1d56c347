/*
 * Calls EnterCave on the main camera's quit component whenever any collider enters this trigger.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class CaveChunkCam : MonoBehaviour {
	public void OnTriggerEnter(){
		quit cs = (quit) Camera.mainCamera.GetComponent(typeof(quit));
		cs.EnterCave();
	}
}
