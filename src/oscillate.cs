/*
 * Each frame, sets z to 80 + start plus distance times a value that travels 0 to speed and back,
 * taking speed seconds each way since the level loaded.
 */
using UnityEngine;

[System.Serializable]
public class oscillate : MonoBehaviour
{
	public float start;
	public float distance;
	public float speed;
	public float time;
	
	public virtual void Update() 
	{

        float getZ = 80 + start + Mathf.PingPong(Time.timeSinceLevelLoad, speed) * distance;
        Vector3 pos = transform.position;
        pos.z = getZ;
        transform.position = pos;
	}
}
