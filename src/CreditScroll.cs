/*
 * Moves seven stacked credit pages upward at 100 pixels per second by shifting each GUI texture's
 * inset y from one growing scroll value.
 */
using System;
using UnityEngine;

[Serializable]
public class CreditScroll : MonoBehaviour
{
    public float scroll;
    public float ratio;
    public int pic;
    public GUITexture[] credits;
    public int index;

    public CreditScroll()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        scroll += Time.deltaTime * 100f;
        // The clamp at 6 * 1024 stops scrolling when the seventh page (index 6) reaches y 0.
        scroll = Mathf.Clamp(scroll, 0, 6 * 1024);
        // Page i sits at scroll - 1024 * i, so at scroll 2048 page 2 is at 0. The credits array
        // needs at least seven entries.
        for (index = 0; index < 7; index++)
        {
            var pageY = -1024 * index + scroll;
            var pixelInset = credits[index].pixelInset;
            pixelInset.y = pageY;
            credits[index].pixelInset = pixelInset;
        }
    }

    public virtual void Main()
    {
    }
}
