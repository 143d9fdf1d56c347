using UnityEngine;

/// <summary>
/// A level marker on the map (tagged target). goto sends LoadLevel when the avatar reaches it; the
/// start button (clickLoadLevel, tagged start) is shown again, set to load this marker's level.
/// </summary>
public class mapMarker : MonoBehaviour {
	public string levelName;

	public void LoadLevel(){
		GameObject.FindGameObjectWithTag("start").SendMessage("Appear", levelName);
	}
}
