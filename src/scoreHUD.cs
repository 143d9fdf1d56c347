/*
 * Each frame, writes "score:" followed by the z position of the object tagged score into this
 * GUIText; that object is found once at Start and must exist.
 */
#pragma warning disable 109

using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scoreHUD : MonoBehaviour
{
	public Transform score;

	public virtual void Start()
	{
		score = GameObject.FindGameObjectWithTag("score").transform;
	}

	public virtual void Update()
	{
		GetComponent<GUIText>().text = String.Format(RuntimeServices.op_Addition("score:", score.position.z));
	}

	public virtual void Main()
	{
	}
}
