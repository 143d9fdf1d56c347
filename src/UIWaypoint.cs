/*
 * A slider knob that follows the pointer along a GUI bar while a game is running and not paused.
 * When the pointer is inside the bar's touch zone, the knob shows its pressed texture and moves to
 * the pointer, clamped to the bar's ends. Outside the zone, the knob flickers between two
 * textures. A short sliding sound plays while it moves. InGame and OutGame show and hide the knob.
 */
using System;
using UnityEngine;

[Serializable]
public class UIWaypoint : MonoBehaviour
{
    public GameObject target;
    public bool game;
    public float ratio;
    public Vector2 point;
    public float tripLoc;
    public GameObject bar;
    public bool sliding;
    public float slidingTime;
    public bool pause;
    public Texture pressed;
    public Texture up;
    public float flickerTime;
    public Texture flicker1;
    public Texture flicker2;

    public UIWaypoint()
    {
    }

    public virtual void Start()
    {
        ratio = Screen.height / 480f;
    }

    public virtual void Update()
    {
        if (game && !pause)
        {
            var halfWidth = guiTexture.pixelInset.width / 2f;
            point = Input.mousePosition;
            // tripLoc maps the pointer's x to a bar-relative value. For example, x 300 on a bar
            // 200 wide gives (60 / 4) + 100 = 115.
            tripLoc = ((point.x - 240) / 4) + (bar.guiTexture.pixelInset.width / 2);
            var touchZone = bar.guiTexture.pixelInset;
            // The touch zone is 1.7 times the bar's height, growing upward from the bar's bottom
            // edge, so the pointer does not have to hit the thin bar exactly.
            touchZone.height = touchZone.height * 1.7f;
            guiTexture.texture = up;
            if (touchZone.Contains(point))
            {
                guiTexture.texture = pressed;
                // The knob's left edge is clamped between the bar's x and the bar's right end
                // minus the knob's width. It moves only when that target differs from where it is.
                // For example, bar x 40 width 400 and a knob 40 wide clamp a target of 480 to 400.
                if (
                    guiTexture.pixelInset.x !=
                    Mathf.Clamp(point.x - halfWidth, bar.guiTexture.pixelInset.x,
                        bar.guiTexture.pixelInset.x + bar.guiTexture.pixelInset.width - (halfWidth * 2)))
                {
                    var knobX =
                        Mathf.Clamp(point.x - halfWidth, bar.guiTexture.pixelInset.x,
                            bar.guiTexture.pixelInset.x + bar.guiTexture.pixelInset.width - (halfWidth * 2));
                    var knobInset = guiTexture.pixelInset;
                    knobInset.x = knobX;
                    guiTexture.pixelInset = knobInset;
                    sliding = true;
                    // Each move restarts a 0.1-second timer, so the sound continues while dragging
                    // and stops soon after the knob stops.
                    slidingTime = 0.1f;
                }
            }
            else
            {
                // The flicker repeats every second, showing each texture for half a second.
                flickerTime = (flickerTime + Time.deltaTime) % 1f;
                if (flickerTime < 0.5f) guiTexture.texture = flicker1;
                else guiTexture.texture = flicker2;
            }

            if (sliding)
            {
                if (!audio.isPlaying) audio.Play();
                slidingTime -= Time.deltaTime;
                if (slidingTime <= 0)
                {
                    audio.Stop();
                    sliding = false;
                }
            }
        }
    }

    public virtual void InGame()
    {
        game = true;
        guiTexture.enabled = true;
    }

    public virtual void OutGame()
    {
        game = false;
        guiTexture.enabled = false;
    }

    public virtual void Pause()
    {
        pause = true;
    }

    public virtual void Resume()
    {
        pause = false;
    }

    public virtual void Main()
    {
    }
}
