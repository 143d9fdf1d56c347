/*
 * Hides this object's GUITexture on leaving the game and shows it again on entering.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class OutGameDisable : MonoBehaviour
{
	public virtual void OutGame()
	{
		guiTexture.enabled = false;
	}

	public virtual void InGame()
	{
		guiTexture.enabled = true;
	}

	public virtual void Main()
	{
	}
}
