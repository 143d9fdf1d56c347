/*
 * Alternate shop entry that loads the "preshop" level and then calls DisableAll on the
 * ActivatePauseTest component of the object tagged "pause".
 */
using System;
using Boo.Lang;
using UnityEngine;


[Serializable]
public class clickShopTest : MonoBehaviour
{
	public bool firstpass;
	public Texture reg;
	public Texture uptext;
	public Texture downtext;
	public bool inGame;
	public bool noscreen;
	public Rect rect;
	public bool clicked;
	public bool noise;
	public float ratio;
	public GameObject loading;
	public ActivatePauseTest global;

	public clickShopTest()
	{
		this.firstpass = true;
	}

	public virtual void Start()
	{
		// Shop relies on this cached reference, so it must run after Start.
		this.global = ((ActivatePauseTest)GameObject.FindGameObjectWithTag("pause").GetComponent(typeof(ActivatePauseTest)));
	}

	public virtual void Shop()
	{
		Application.LoadLevel("preshop");
		this.global.DisableAll();
	}

	public virtual void Main()
	{
	}
}
