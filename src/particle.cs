/*
 * Emits count particles from this object's particle system on either CollisionDetected overload,
 * whatever the hide flag.
 */
using UnityEngine;

[System.Serializable]
public class particle : MonoBehaviour
{
	public int count;	
	public virtual void Start ()
	{

	}
	
	public virtual void CollisionDetected (bool hide)
	{
		particleSystem.Emit(count);
	}
	
	public virtual void CollisionDetected ()
	{
		particleSystem.Emit(count);
	}

	public virtual void Main ()
	{
	}


}
