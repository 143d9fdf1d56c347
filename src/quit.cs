/*
 * Drives a follow camera that eases toward the tagged Player each frame. Other code switches its
 * modes through the public methods: shakes add sideways sway, EnterCave lowers the view, and
 * SpeedBoost widens the field of view. Cave mode ends by itself after 2350 units of travel. Once
 * the player's z is at or below -54800, the main camera is instead pinned to a fixed pose. Start
 * also unloads the title screen.
 */
using System;
using UnityEngine;

[Serializable]
public class quit : MonoBehaviour
{
    public float horSpeed;
    public float horMag;
    public Transform player;
    public float vertPos;
    public float sidePos;
    public float rotDef;
    public float heiDef;
    public float backDef;
    public float caveStart;
    public bool cave;
    public float fovRate;

    public void Start()
    {
        this.rotDef = 22.5f;
        this.heiDef = 225f;
        this.backDef = 325f;
        GameObject.FindGameObjectWithTag("title").GetComponent<TitleScreenController>().Unload();
        this.player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public void Update()
    {
        if (this.cave)
        {
            // Exit comes 2350 units past the entry z, so entering at 1000 exits once z reaches
            // 3350.
            if (this.caveStart <= base.transform.position.z - 2350f)
            {
                this.ExitCave();
            }
        }
        // Past this z, following stops and sidePos is cleared.
        if (this.player.position.z <= -54800f)
        {
            Camera.mainCamera.camera.fieldOfView = 60f;
            this.sidePos = 0f;
            Vector3 position = Camera.mainCamera.transform.position;
            position.z = -55135f;
            Camera.mainCamera.transform.position = position;
            position = Camera.mainCamera.transform.position;
            position.y = 220f;
            Camera.mainCamera.transform.position = position;
            Quaternion rotation = Camera.mainCamera.transform.rotation;
            Vector3 eulerAngles = rotation.eulerAngles;
            eulerAngles.x = 22.5f;
            rotation.eulerAngles = eulerAngles;
            Camera.mainCamera.transform.rotation = rotation;
        }
        else
        {
            // Moves 3*deltaTime of the gap per frame but never closer than backDef behind. Player
            // 1000, camera 500, deltaTime 0.02: 500+30=530, under the 675 cap.
            float easedZ = Mathf.Min(this.player.position.z - this.backDef, base.transform.position.z + (this.player.position.z - base.transform.position.z) * Time.deltaTime * 3f);
            Vector3 position = base.transform.position;
            position.z = easedZ;
            base.transform.position = position;
            float easedY = base.transform.position.y + (this.player.position.y + this.heiDef - base.transform.position.y) * Time.deltaTime * 2f;
            position = base.transform.position;
            position.y = easedY;
            base.transform.position = position;
            // Target tilt drops 0.125 degrees per unit of player height, so y 40 aims at 22.5-5 =
            // 17.5.
            float tilt = base.transform.eulerAngles.x + (this.rotDef - this.player.position.y * 9f / 72f - base.transform.eulerAngles.x) * Time.deltaTime;
            Vector3 eulerAngles = base.transform.eulerAngles;
            eulerAngles.x = tilt;
            base.transform.eulerAngles = eulerAngles;
            // A positive fovRate widens the view and falls 10 per second, so SpeedBoost's 15 lasts
            // 1.5 seconds. After that, the view relaxes back to 60.
            if (this.fovRate <= 0f)
            {
                this.camera.fieldOfView += (60f - this.camera.fieldOfView) * Time.deltaTime;
            }
            else
            {
                this.camera.fieldOfView += this.fovRate * Time.deltaTime;
                this.fovRate -= Time.deltaTime * 10f;
            }
            // Sway runs from sidePos-horMag/2 to sidePos+1.5*horMag.
            float swayX = this.sidePos + (this.horMag / 2f - Mathf.Sin(Time.time % 1f * 30f) * this.horMag);
            position = base.transform.position;
            position.x = swayX;
            base.transform.position = position;
            // Amplitude shrinks by 8*deltaTime of itself per frame, snapping to zero below 0.1.
            this.horMag = ((this.horMag - this.horMag * 8f * Time.deltaTime >= 0.1f) ? (this.horMag - this.horMag * 8f * Time.deltaTime) : 0f);
        }
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
        if (Input.GetKey(KeyCode.Home))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Shakes stack, since each call adds to the current amplitude.
    /// </summary>
    public void Shake()
    {
        this.horMag += 50f;
    }

    /// <summary>
    /// Uses y 130 and tilt 40.17, not the 220 and 22.5 of the pinned pose. rotDef and heiDef keep
    /// whatever values they had.
    /// </summary>
    public void Reset()
    {
        Vector3 position = Camera.mainCamera.transform.position;
        position.z = -55135f;
        Camera.mainCamera.transform.position = position;
        position = Camera.mainCamera.transform.position;
        position.y = 130f;
        Camera.mainCamera.transform.position = position;
        Quaternion rotation = Camera.mainCamera.transform.rotation;
        Vector3 eulerAngles = rotation.eulerAngles;
        eulerAngles.x = 40.166668f;
        rotation.eulerAngles = eulerAngles;
        Camera.mainCamera.transform.rotation = rotation;
        this.cave = false;
    }

    public void SmallShake()
    {
        this.horMag += 10f;
    }

    public void TinyShake()
    {
        this.horMag += 2f;
    }

    /// <summary>
    /// Records z for the automatic exit check in Update.
    /// </summary>
    public void EnterCave()
    {
        this.cave = true;
        this.caveStart = base.transform.position.z;
        this.rotDef = 5f;
        this.heiDef = 100f;
    }

    public void ExitCave()
    {
        this.cave = false;
        this.rotDef = 22.5f;
        this.heiDef = 225f;
    }

    public void SpeedBoost()
    {
        this.fovRate = 15f;
    }

    public void OutGame()
    {
        this.ExitCave();
    }

    public void Main()
    {
    }
}
