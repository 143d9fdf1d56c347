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
            // Leaves cave mode after the camera has moved 2350 units past where the cave began.
            if (this.caveStart <= base.transform.position.z - 2350f)
            {
                this.ExitCave();
            }
        }
        // At or below z -54800 the player counts as being on the title stretch, so the camera is
        // pinned to a fixed pose instead of following.
        if (this.player.position.z <= -54800f)
        {
            Camera.mainCamera.camera.fieldOfView = 60f;
            this.sidePos = 0f;
            float z = -55135f;
            Vector3 position = Camera.mainCamera.transform.position;
            float z2;
            position.z = (z2 = z);
            Vector3 position2;
            Camera.mainCamera.transform.position = (position2 = position);
            float y = 220f;
            Vector3 position3 = Camera.mainCamera.transform.position;
            float y2;
            position3.y = (y2 = y);
            Vector3 position4;
            Camera.mainCamera.transform.position = (position4 = position3);
            float x = 22.5f;
            Quaternion rotation = Camera.mainCamera.transform.rotation;
            Vector3 eulerAngles = rotation.eulerAngles;
            float x2;
            eulerAngles.x = (x2 = x);
            Vector3 eulerAngles2;
            rotation.eulerAngles = (eulerAngles2 = eulerAngles);
            Quaternion rotation2;
            Camera.mainCamera.transform.rotation = (rotation2 = rotation);
        }
        else
        {
            // Eases toward the player by three times the frame time but never gets closer than
            // backDef behind, so the gap stays at least 325.
            float z3 = Mathf.Min(this.player.position.z - this.backDef, base.transform.position.z + (this.player.position.z - base.transform.position.z) * Time.deltaTime * 3f);
            Vector3 position5 = base.transform.position;
            float z4;
            position5.z = (z4 = z3);
            Vector3 position6;
            base.transform.position = (position6 = position5);
            float y3 = base.transform.position.y + (this.player.position.y + this.heiDef - base.transform.position.y) * Time.deltaTime * 2f;
            Vector3 position7 = base.transform.position;
            float y4;
            position7.y = (y4 = y3);
            Vector3 position8;
            base.transform.position = (position8 = position7);
            // Tilt target drops by 9/72 of a degree per unit of player height: at y 72 it is 22.5
            // minus 9, giving 13.5.
            float x3 = base.transform.eulerAngles.x + (this.rotDef - this.player.position.y * 9f / 72f - base.transform.eulerAngles.x) * Time.deltaTime;
            Vector3 eulerAngles3 = base.transform.eulerAngles;
            float x4;
            eulerAngles3.x = (x4 = x3);
            Vector3 eulerAngles4;
            base.transform.eulerAngles = (eulerAngles4 = eulerAngles3);
            // Once the boost has run out, the field of view eases back to 60.
            if (this.fovRate <= 0f)
            {
                this.camera.fieldOfView += (60f - this.camera.fieldOfView) * Time.deltaTime;
            }
            else
            {
                // Widens the view while fovRate, starting at 15, falls by 10 per second, so a
                // boost lasts about 1.5 seconds.
                this.camera.fieldOfView += this.fovRate * Time.deltaTime;
                this.fovRate -= Time.deltaTime * 10f;
            }
            // Sways sideways around sidePos with an amplitude of horMag, centred on horMag/2
            // rather than on zero.
            float x5 = this.sidePos + (this.horMag / 2f - Mathf.Sin(Time.time % 1f * 30f) * this.horMag);
            Vector3 position9 = base.transform.position;
            float x6;
            position9.x = (x6 = x5);
            Vector3 position10;
            base.transform.position = (position10 = position9);
            // Shake amplitude decays by eight times the frame time and snaps to zero once it would
            // fall under 0.1.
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
    /// Shake sizes stack: each call adds to any amplitude that is still decaying.
    /// </summary>
    public void Shake()
    {
        this.horMag += 50f;
    }

    /// <summary>
    /// Puts the main camera at the title pose and clears the cave flag without restoring rotDef or
    /// heiDef.
    /// </summary>
    public void Reset()
    {
        float z = -55135f;
        Vector3 position = Camera.mainCamera.transform.position;
        float z2;
        position.z = (z2 = z);
        Vector3 position2;
        Camera.mainCamera.transform.position = (position2 = position);
        float y = 130f;
        Vector3 position3 = Camera.mainCamera.transform.position;
        float y2;
        position3.y = (y2 = y);
        Vector3 position4;
        Camera.mainCamera.transform.position = (position4 = position3);
        float x = 40.166668f;
        Quaternion rotation = Camera.mainCamera.transform.rotation;
        Vector3 eulerAngles = rotation.eulerAngles;
        float x2;
        eulerAngles.x = (x2 = x);
        Vector3 eulerAngles2;
        rotation.eulerAngles = (eulerAngles2 = eulerAngles);
        Quaternion rotation2;
        Camera.mainCamera.transform.rotation = (rotation2 = rotation);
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
    /// Inside a cave the camera sits lower and flatter; ExitCave restores the values set in Start.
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

    /// <summary>
    /// Leaving play restores the open-air height and tilt.
    /// </summary>
    public void OutGame()
    {
        this.ExitCave();
    }

    public void Main()
    {
    }
}
