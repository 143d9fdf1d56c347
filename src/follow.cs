using UnityEngine;

[System.Serializable]
public class follow : MonoBehaviour
{	
	public Transform target;
	public Vector3 offset = new Vector3();
	
	
	public virtual void Start () {
	
		// offset is stored, but Update copies the target's position without it.
		offset = transform.position - target.position;
	
	}
	
	public virtual void Update () {
		transform.position = target.position;
	}

	public virtual void Main ()
	{
	}
	
}
