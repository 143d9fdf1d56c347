/*
 * Keeps its GUITexture hidden from Start until an InGame message arrives, hides it again on
 * OutGame, and records the current state in inGame.
 */
#pragma warning disable 109

using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class InGameTexture : MonoBehaviour
{
	public bool inGame;

	public InGameTexture()
	{
	}

	public virtual void Start()
	{
		GetComponent<GUITexture>().enabled = false;
	}

	public virtual void InGame()
	{
		inGame = true;
		GetComponent<GUITexture>().enabled = true;
	}

	public virtual void OutGame()
	{
		inGame = false;
		GetComponent<GUITexture>().enabled = false;
	}

	public virtual void Main()
	{
	}
}
