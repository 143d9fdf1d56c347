/*
 * Shows this object's GUI texture only outside the game: it is hidden on Start and InGame and
 * shown on OutGame.
 */
using UnityEngine;

[System.Serializable]
public class menubuttons : MonoBehaviour
{

    public virtual void Start()
    {
        guiTexture.enabled = false;
    }

    public virtual void OutGame()
    {
        guiTexture.enabled = true;
    }

    public virtual void InGame()
    {
        guiTexture.enabled = false;
    }
}
