/*
 * On start, waits a random few hundredths of a second, then clones rootObj at this position as a
 * child.
 */
using UnityEngine;
using System.Collections;

public class spawnObject : MonoBehaviour
{
    public GameObject rootObj;
	public GameObject obj;
	
	// Use this for initialization
	public virtual void  Start () {
	int delay = Mathf.CeilToInt(Random.Range(0,10));
	StartCoroutine(Create(delay));
	}
	
	public virtual IEnumerator  Create ( int time  ) {
	// Range(0,10) yields 0 to 9, so delay 7 waits 0.07 seconds.
	yield return new WaitForSeconds(time/100f);
	obj = (GameObject)Object.Instantiate(rootObj);
		obj.transform.position = transform.position;
		obj.transform.parent = transform;
	}
}
