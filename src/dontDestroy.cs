/*
 * Keeps this object alive across scene loads from its first Start onward.
 */
using UnityEngine;

[System.Serializable]
public class dontDestroy : MonoBehaviour
{	
	
	public virtual void Start () {
		DontDestroyOnLoad(gameObject);
	}

	public virtual void Main ()
	{
	}


}
