/*
 * On screens narrower than 500 pixels, the GUI text switches to the smaller font and its matching
 * material once, when the component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class SmallScreenFont : MonoBehaviour
{
    public Font smallfont;
    public Material smallmat;

    public SmallScreenFont()
    {
    }

    public virtual void Start()
    {
        if (Screen.width < 500)
        {
            guiText.font = smallfont;
            guiText.material = smallmat;
        }
    }

    public virtual void Main()
    {
    }
}
