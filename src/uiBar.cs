/*
 * Shows this object's GUI texture when a game begins and hides it when the game ends.
 */
using System;
using UnityEngine;

[Serializable]
public class UiBar : MonoBehaviour
{
    public UiBar()
    {
    }

    public virtual void InGame()
    {
        guiTexture.enabled = true;
    }

    public virtual void OutGame()
    {
        guiTexture.enabled = false;
    }

    public virtual void Main()
    {
    }
}
