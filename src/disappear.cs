/*
 * Hides the renderer on either CollisionDetected overload, ignoring the hide flag, and shows it
 * again on Revive.
 */
using UnityEngine;

[System.Serializable]
public class disappear : MonoBehaviour
{	
	public virtual void CollisionDetected ()
	{
		renderer.enabled = false;
	}
	
	public virtual void CollisionDetected (bool hide)
	{
		renderer.enabled = false;
	}
	
	public virtual void Revive()
	{
		renderer.enabled = true;
	}

	public virtual void Main ()
	{
	}


}
