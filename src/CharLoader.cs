/*
 * On start, sends LoadSkin to the object tagged Player and EndPause to the object tagged pause.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class CharLoader : MonoBehaviour {
	
	public void Start () {
		GameObject.FindGameObjectWithTag("Player").SendMessage("LoadSkin");
		GameObject.FindGameObjectWithTag("pause").SendMessage("EndPause");
	}
}
