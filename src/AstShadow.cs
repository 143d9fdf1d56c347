/*
 * Positions and sizes a ground shadow. SetLoc moves it to the given x and z with y pinned to 0 and
 * shows every target renderer. SetHeight shrinks the shadow as height grows, capped at three times
 * scale. Impact hides the targets again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AstShadow : MonoBehaviour {
	public Transform[] targets;
	public float scale;
	public bool scaled;
	
	public void Start () {
		// Unless scaled is set, any scale value is replaced by 1.
		if(scaled == false) scale = 1.0f;
	}
	
	public void SetLoc (List<int> vals) {
		Vector3 temp = transform.position;
		// vals[1] is ignored, but the list needs at least three entries.
		temp.x = vals[0];
		transform.position = temp;
		Vector3 temp1 = transform.position;
		temp1.y = 0;
		transform.position = temp1;
		Vector3 temp2 = transform.position;
		temp2.z = vals[2];
		transform.position = temp2;
		foreach(Transform t in targets)
			t.renderer.enabled = true;
	}
	
	public void SetHeight (float height) {
		float maxSize = 3.0f*scale;
		// At height 0 the value is 3.5, capped to 3 when scale is 1; at 500 it is 2, at 1000 it is
		// 1.5. All three axes get the same value.
		float scaleParam = Mathf.Min(maxSize,maxSize/((height+500.0f)/500.0f)+0.5f);
		Vector3 tempscale = transform.localScale;
		tempscale.x = scaleParam;
		transform.localScale = tempscale;
		float scaleParam1 = Mathf.Min(maxSize,maxSize/((height+500.0f)/500.0f)+0.5f);
		Vector3 tempscale1 = transform.localScale;
		tempscale1.y = scaleParam1;
		transform.localScale = tempscale1;
		float scaleParam2 = Mathf.Min(maxSize,maxSize/((height+500.0f)/500.0f)+0.5f);
		Vector3 tempscale2 = transform.localScale;
		tempscale2.z = scaleParam2;
		transform.localScale = tempscale2;
	}
	
	public void Impact () {
		foreach(Transform t in targets)
			t.renderer.enabled = false;
	}
}
