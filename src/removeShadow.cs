using UnityEngine;

[System.Serializable]
public class removeShadow : MonoBehaviour
{	
	public Material[] zones;
	
	
	/// <summary>
	/// Snaps to y 0 at start, keeping x and z.
	/// </summary>
	public virtual void Start () {
		Vector3 pos = transform.position;
		pos.y = 0;
		transform.position = pos;
	}

	/// <summary>
	/// zone must be a valid index into zones or this throws.
	/// </summary>
	public virtual void ColourZone (int zone)
	{
		renderer.material = zones[zone];
	}

	public virtual void Main ()
	{
	}

}
