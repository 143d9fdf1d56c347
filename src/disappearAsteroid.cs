/*
 * Hides the renderer on the parameterless CollisionDetected, or on the other overload only when
 * hide is true, and shows it again on Revive.
 */
using UnityEngine;

[System.Serializable]
public class disappearAsteroid : MonoBehaviour
{	
	public virtual void CollisionDetected (bool hide)
	{
		if(hide)
			renderer.enabled = false;
	}
	
	public virtual void CollisionDetected ()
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
