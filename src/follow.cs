using UnityEngine;

[System.Serializable]
public class follow : MonoBehaviour
{	
	public Transform target;
	public Vector3 offset = new Vector3();
	
	
	public virtual void Start () {
	
		// The follower keeps the distance to the target it has at the start.
		offset = transform.position - target.position;
	
	}
	
	public virtual void Update () {
		transform.position = target.position + offset;
	}

	public virtual void Main ()
	{
	}
	
}
