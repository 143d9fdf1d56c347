/*
 * Update loads levelName, one frame later when first starts out false.
 */
using UnityEngine;

public class LoadNamedLevel : MonoBehaviour {
	public bool first;
	public string levelName;


	void Update(){
		if(first)
			Application.LoadLevel(levelName);
		else
			first = true;
	}
}
