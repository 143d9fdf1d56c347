using System;
using UnityEngine;

[Serializable]
public class b : MonoBehaviour
{
    public Font smallfont;
    public Material smallmat;

    public b()
    {
    }

    /// <summary>
    /// Screens narrower than 500 pixels switch to the small font and material.
    /// </summary>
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
