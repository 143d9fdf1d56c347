using UnityEngine;

[System.Serializable]
public class removeShadow : MonoBehaviour
{	
	public Material[] zones;
	
	
	/// <summary>
	/// Snaps to y 0 at start, keeping x and z.
	/// </summary>
	public virtual void Start () {
		float num = 0;
		Vector3 pos;
		
		pos = transform.position;
		pos.y = num;
		transform.position = pos;
	}

	/// <summary>
	/// num must be a valid index into zones or this throws.
	/// </summary>
	public virtual void ColourZone (int num)
	{
		renderer.material = zones[num];
	}

	public virtual void Main ()
	{
	}

}
