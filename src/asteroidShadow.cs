/*
 * Keeps the shadow on the ground plane and sizes it uniformly from the scale it is sent.
 */
using UnityEngine;

public class asteroidShadow : MonoBehaviour {
	public double scale;

	public void Start () {
		transform.position = transform.position = new Vector3(transform.position.x, 0, transform.position.z);
	}


	public void Scale (float scal) {
		// Each axis becomes 0.6*scal/7; scal 4 gives about 0.343.
		scale = scal * 0.6f;
		double dambScale = scale / 7;
		transform.localScale = new Vector3( (float)dambScale, transform.localScale.y, transform.localScale.z);
		dambScale = scale / 7;
		transform.localScale = new Vector3( transform.localScale.x, (float)dambScale, transform.localScale.z);
		dambScale = scale / 7;
		transform.localScale = new Vector3( transform.localScale.x, transform.localScale.y, (float)dambScale);
	}
}
