/*
 * Closes the credits screen. When this component starts, it asks the title controller to unload
 * the credits. Each frame it watches for a tap or secondary-button click that both begins and ends
 * inside an enlarged box around its GUI texture. Such a tap calls the controller's GameLoad.
 */
using System;
using UnityEngine;

[Serializable]
public class CloseCredits : MonoBehaviour
{
    public Vector2 startTouch;

    public CloseCredits()
    {
    }

    public virtual void Start()
    {
        ((TitleScreenController) GameObject.FindGameObjectWithTag("title").GetComponent(typeof(TitleScreenController))).CredUnload();
    }

    public virtual void Update()
    {
        // The box is three times the inset's size and starts one inset width left and one height
        // below it. For example, x 0.5 on a 480-wide screen with inset (10,10,40,20) gives left
        // 210 and width 120, spanning 210 to 330 around a texture at 250 to 290.
        var left = Screen.width * transform.position.x + guiTexture.pixelInset.x - guiTexture.pixelInset.width;
        var bottom = Screen.height * transform.position.y + guiTexture.pixelInset.y - guiTexture.pixelInset.height;
        var rect = new Rect(left, bottom, guiTexture.pixelInset.width * 3f, guiTexture.pixelInset.height * 3f);

        var touches = Input.touches;
        var i = 0;
        var length = touches.Length;

        while (i < length)
        {
            // The press position is recorded on Began, so a swipe that starts outside the box and
            // ends inside does not close the credits.
            if (touches[i].phase == TouchPhase.Began) startTouch = touches[i].position;
            if (rect.Contains(touches[i].position) && rect.Contains(startTouch) &&
                touches[i].phase == TouchPhase.Ended) Close();
            i++;
        }

        // Mouse button 1 is the secondary button. Its press position is tracked the same way as
        // touches.
        if (Input.GetMouseButtonDown(1)) startTouch = Input.mousePosition;
        if (rect.Contains(Input.mousePosition))
        {
            if (Input.GetMouseButtonUp(1) && rect.Contains(startTouch)) Close();
        }
    }

    public virtual void Close()
    {
        ((TitleScreenController) GameObject.FindGameObjectWithTag("title").GetComponent(typeof(TitleScreenController))).GameLoad();
    }

    public virtual void Main()
    {
    }
}
