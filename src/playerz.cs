/*
 * Each frame, shows the z position of a Player-tagged object as this object's GUI text.
 */
using System;

[System.Serializable]
public class playerz : UnityEngine.MonoBehaviour
{
	public playerz()
	{
	}

    public virtual void Update()
    {
        UnityEngine.GameObject[] gameObjects = UnityEngine.GameObject.FindGameObjectsWithTag("Player");
        // With several tagged objects, each overwrites the text, so the last one found is shown.
        foreach (UnityEngine.GameObject go in gameObjects)
            this.guiText.text = "" + go.transform.position.z;
    }
}
