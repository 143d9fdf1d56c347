/*
 * Runs the title screen as flags checked in Update. While loading is set, the loadTop and loadBot
 * panels close over the screen; while unloading is set, they open. Taps are read and the play
 * intro runs only when neither is set. A released tap chooses shop, goals, settings, or anywhere
 * else the play intro. Menu choices set a pending flag and start loading, and when the panels
 * meet, Update acts on that flag. The intro shakes the camera, zooms it out, grows the shockwave
 * and switches the dino animation, then hands over to Play.
 */
using UnityEngine;

[System.Serializable]
public class TitleScreenController : MonoBehaviour
{
    public GUITexture shop;
    public GUITexture score;
    public GUITexture ach;
    public GUITexture settings;

    public bool disabled;

    public ActivatePauseTest global;
    public GameObject player;

    public Vector2 startpos;
    public bool click;
    public float holdTime;
    public float waitTime;
    public bool wait;

    public GUITexture title;

    public Texture holdShop;
    public Texture clickShop;
    public Texture holdSett;
    public Texture clickSett;
    public Texture holdAch;
    public Texture clickAch;
    public Transform cam;
    public StatsTest trippy;
    public Animation dino;
    public bool play;
    public float playTime;
    public GUITexture thatFuckingLine;
    public bool flingTrip;
    public bool erupt;
    public ParticleSystem eruption;
    public Transform Shockwave;
    public float horMag;

    public ParticleSystem smoke;
    public ParticleSystem sparks;

    public Transform tap;

    public GUITexture loadTop;
    public GUITexture loadBot;

    public bool unloading;
    public bool loading;

    public AudioSource unloadingSound;
    public AudioSource loadingSound;
    public AudioSource playSound;

    public float ratio;

    public float amount;

    public bool shopLoad;
    public bool gameLoad;

    public ParticleSystem[] particles;

    public bool settingsLoad;
    public bool goalLoad;

    public PauseMenu pauseMenu;
    public GUITexture goalMenu;
    public GUITexture settMenu;

    public MenuButton back;
    public bool reEnable;

    public bool credLoad;
    public CreditButton credit;

    public AudioSource amb;

    public bool parts;

    // Use this for initialization
    public virtual void Start()
    {
        ratio = (Screen.width/786f);
        // The dino starts at a fifth speed; the intro raises this to 2, and Play sets it back to
        // 0.2.
        foreach (AnimationState state in dino)
        {
            state.speed = 0.2f;
        }
        // flingTrip lets the intro switch the dino animation once per run, and parts gates every
        // particle call.
        flingTrip = true;
        parts = true;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (loading)
        {
            // The per-frame step is clamped to 50–200 pixels. At 60 fps it is 25, raised to 50; at
            // 10 fps it is 150. The top panel moves 0.6 of the step and the bottom panel 0.4.
            amount = Mathf.Clamp(1500 * Time.deltaTime, 50, 200);
            Rect topInset = loadTop.pixelInset;
            topInset.y -= (amount*0.6f);
            loadTop.pixelInset = topInset;
            Rect botInset = loadBot.pixelInset;
            botInset.y += (amount*0.4f);
            loadBot.pixelInset = botInset;
            // Once the top panel drops below 40% of the screen height, both panels snap to meet at
            // that line. At height 800 with a 400-pixel bottom panel, the top sits at 320 and the
            // bottom at -80.
            if (loadTop.pixelInset.y < Screen.height * 0.4f)
            {
                topInset = loadTop.pixelInset;
                topInset.y = Screen.height * 0.4f;
                loadTop.pixelInset = topInset;
                botInset = loadBot.pixelInset;
                botInset.y = Screen.height * 0.4f - loadBot.pixelInset.height;
                loadBot.pixelInset = botInset;
                loading = false;

                // Pending flags are handled in a fixed order: shop, game, settings, goals,
                // reEnable, credits. Shop, game and credits load scenes; the other flags open the
                // panels again to show a menu or the title.
                if (shopLoad)
                {
                    shopLoad = false;
                    Shop();
                }
                if (gameLoad)
                {
                    gameLoad = false;
                    Application.LoadLevel("preEndless");
                }
                if (settingsLoad)
                {
                    settingsLoad = false;
                    // Disable already ran when settings was tapped, so this only opens the menu
                    // and its buttons.
                    pauseMenu.MainSettings();
                    settMenu.enabled = true;
                    unloading = true;
                    unloadingSound.Play();
                    back.Go();
                    credit.Go();
                }
                if (goalLoad)
                {
                    goalLoad = false;
                    pauseMenu.MainGoals();
                    unloading = true;
                    unloadingSound.Play();
                    goalMenu.enabled = true;
                    Disable();
                    back.Go();
                }
                // reEnable is set by Reload. It closes both menus, restores the title through
                // Enable, then reopens the panels.
                if (reEnable)
                {
                    pauseMenu.MainSettingsOff();
                    pauseMenu.MainGoalsOff();
                    goalMenu.enabled = false;
                    settMenu.enabled = false;
                    Enable();
                    reEnable = false;
                    unloading = true;
                    unloadingSound.Play();
                    back.Stop();
                }

                if (credLoad)
                {
                    credLoad = false;
                    credit.Stop();
                    back.Stop();
                    Credits();
                }
                
            }
        }
        else if (unloading)
        {
            amount = Mathf.Clamp(1500 * Time.deltaTime, 50, 200);
            Rect topInset = loadTop.pixelInset;
            topInset.y += (amount*0.6f);
            loadTop.pixelInset = topInset;
            Rect botInset = loadBot.pixelInset;
            botInset.y -= (amount*0.4f);
            loadBot.pixelInset = botInset;
            // Unloading ends when the top panel reaches the screen height. The bottom panel is
            // then placed fully below the screen.
            if (loadTop.pixelInset.y >= Screen.height)
            {
                topInset = loadTop.pixelInset;
                topInset.y = Screen.height;
                loadTop.pixelInset = topInset;
                botInset = loadBot.pixelInset;
                botInset.y = 0 - loadBot.pixelInset.height;
                loadBot.pixelInset = botInset;
                unloading = false;
                // The shop button comes back only where the title is live, not over a menu that
                // Disable hid it for.
                shop.enabled = !disabled;
            }
        }
        else
        {
            if (play)
            {
                tap.renderer.enabled = false;
                playTime += Time.deltaTime;

                Vector3 camPos = cam.position;
                // The camera sways around x -10000 at an amplitude of horMag. Because horMag grows
                // by a factor of 1 + 2·deltaTime each frame, roughly e^(2t), it climbs from 0.5 to
                // about 20 by the 1.85-second hand-off.
                camPos.x = ((horMag / 2) - (Mathf.Sin((Time.time % 1) * 30) * horMag)) - 10000;
                cam.position = camPos;
                horMag += horMag * 2 * Time.deltaTime;

                // The field of view holds at 18 until 1 second, then rises 70 per second to its
                // cap of 48 at about 1.43 seconds.
                cam.camera.fieldOfView = 18 + Mathf.Clamp(70 * (playTime - 1), 0, 30);

                // The shockwave stays at scale 1 until 1 second, reaches 282 at 1.35 seconds and
                // peaks at 564 at 1.7 seconds.
                float scale = (Mathf.Clamp(564 * ((playTime - 1) / 0.7f),1,564));

                Vector3 shockScale = Shockwave.localScale;
                shockScale.x = scale;
                shockScale.y = scale;
                shockScale.z = scale;
                Shockwave.localScale = shockScale;

                if (erupt)
                {
                    // The eruption fires once, at 0.5 seconds, because erupt is cleared here;
                    // smoke and sparks stop at the same moment.
                    if (playTime > 0.5f)
                    {
                        erupt = false;
                        if (parts)
                        {
                            eruption.Play();
                            smoke.Stop();
                            sparks.Stop();
                        }
                        
                    }
                }



                if (flingTrip)
                {
                    // At 1 second the dino switches to Intro at speed 2. flingTrip stays false
                    // until Enable sets it again.
                    if (playTime > 1)
                    {
                        flingTrip = false;
                        dino.Stop();
                        foreach (AnimationState state in dino)
                        {
                            state.speed = 2f;
                        }
                        dino.Play("Intro");


                    }
                }

                


                // play is cleared before the call, so the intro does not run again once Play hands
                // control to the game.
                if (playTime > 1.85f)
                {
                    play = false;
                    playTime = 0;
                    Play();
                }
            }
            // Input is ignored while the title is disabled and during the 0.2-second wait that
            // Enable starts. Choosing play calls Disable, so taps are also ignored during the
            // intro.
            if (!disabled && !wait)
            {
                Vector3 mpos = Input.mousePosition;
                bool down = false;
                bool touchHold = false;
                bool end = false;
                // Touch phases and right-mouse-button events merge into the same three flags. Any
                // touch in a given phase sets its flag, and every position test uses
                // Input.mousePosition.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.touches[i].phase == TouchPhase.Began)
                    {
                        down = true;
                    }
                    if (Input.touches[i].phase == TouchPhase.Ended)
                    {
                        end = true;
                    }
                    if ((Input.touches[i].phase == TouchPhase.Stationary)
                        || (Input.touches[i].phase == TouchPhase.Moved))
                    {
                        touchHold = true;
                    }
                }
                if (Input.GetMouseButtonDown(1))
                {
                    down = true;
                }
                if (Input.GetMouseButton(1))
                {
                    touchHold = true;
                }
                if (Input.GetMouseButtonUp(1))
                {
                    end = true;
                }

                if (down)
                {
                    {
                        startpos = mpos;
                        holdTime = 0;
                        click = true;
                    }
                }
                // The pressed shop texture appears only when the press both started and is still
                // over the shop button.
                if (touchHold)
                {
                    if (shop.pixelInset.Contains(startpos))
                    {
                        if (shop.pixelInset.Contains(mpos))
                        {
                            shop.texture = clickShop;
                        }
                    }
                }
                // The release point alone decides the action. A release over none of the three
                // buttons starts the play intro.
                if (end)
                {
                    if (shop.pixelInset.Contains(mpos))
                    {
                        // Unlike settings and play, shop leaves the title enabled, because Shop
                        // loads a new scene when the panels meet.
                        shopLoad = true;
                        loading = true;
                        loadingSound.Play();
                    }
                    else if (ach.pixelInset.Contains(mpos))
                    {
                        loadingSound.Play();
                        goalLoad = true;
                        loading = true;
                    }
                    else if (settings.pixelInset.Contains(mpos))
                    {
                        Disable();
                        settingsLoad = true;
                        loading = true;
                        loadingSound.Play();
                    }
                    else
                    {
                        Disable();
                        playSound.Play();
                        horMag = 0.5f;
                        erupt = true;
                        play = true;
                    }

                }
            }
            if (wait)
            {
                waitTime -= Time.deltaTime;
                // When the wait ends, the tap prompt and shop button return; Enable leaves the
                // shop button to this step.
                if (waitTime < 0)
                {
                    wait = false;
                    tap.renderer.enabled = true;
                    shop.enabled = true;
                }
            }

        }
    }

    /// <summary>
    /// The title is restored through the reEnable branch once the panels have closed.
    /// </summary>
    public virtual void Reload(){
        loading = true;
        loadingSound.Play();
        reEnable = true;
    }

    /// <summary>
    /// The preEndless scene loads once the panels meet.
    /// </summary>
    public virtual void GameLoad()
    {
        gameLoad = true;
        loading = true;
        loadingSound.Play();
    }

    public virtual void MenuUnloading()
    {
        Disable();
        unloading = true;
        unloadingSound.Play();
    }

    /// <summary>
    /// Setting disabled is what stops Update from reading taps until Enable clears it.
    /// </summary>
    public virtual void Disable()
    {
        amb.Stop();
        disabled = true;
        shop.enabled = false;
        title.enabled = false;
        ach.enabled = false;
        settings.enabled = false;
    }

    /// <summary>
    /// Restores the title and opens the panels in one call, unlike MenuUnloading, which hides the
    /// title first.
    /// </summary>
    public virtual void Unload()
    {
        unloading = true;
        Enable();
        unloadingSound.Play();
        credit.Stop();
    }

    /// <summary>
    /// Closes both menus and opens the panels without calling Enable, so the title stays hidden and
    /// unresponsive.
    /// </summary>
    public virtual void CredUnload()
    {
        unloading = true;
        settMenu.enabled = false;
        pauseMenu.MainSettingsOff();
        pauseMenu.MainGoalsOff();
        goalMenu.enabled = false;
        settMenu.enabled = false;
        unloadingSound.Play();
    }

    /// <summary>
    /// Resets the camera, fog and intro flags for another run and starts a 0.2-second input wait.
    /// The shop button stays hidden until that wait or an unload ends.
    /// </summary>
    public virtual void Enable()
    {
        
        credit.Stop();
        amb.Play();
        tap.renderer.enabled = true;
        shop.texture = holdShop;
        ach.enabled = true;
        settings.enabled = true;
        wait = true;
        waitTime = 0.2f;
        disabled = false;
        title.enabled = true;
        thatFuckingLine.enabled = false;
        cam.camera.enabled = true;
        RenderSettings.fogColor = Color.white;
        RenderSettings.fogEndDistance = 13462;
        RenderSettings.fogStartDistance = 9600;
        cam.camera.fieldOfView = 18;
        play = false;
        flingTrip = true;
        if (parts)
        {
            smoke.Play();
            sparks.Play();
            int i = 0;
            foreach (ParticleSystem part in particles)
            {
                part.Play();
                i++;
            }
        }
    }

    public virtual void HardReset(){
        global.HardReset();
    }
    public virtual void Settings()
    {
    }
    /// <summary>
    /// Loads the preshop scene and broadcasts KillLoader on the global object.
    /// </summary>
    public virtual void Shop()
    {
        Application.LoadLevel("preshop");
        global.BroadcastMessage("KillLoader");
    }
    public virtual void Credits()
    {
        Application.LoadLevel("precredits");
        global.BroadcastMessage("KillLoader");
    }
    /// <summary>
    /// No sound plays here; when the panels meet, the credits branch stops both buttons and loads
    /// precredits.
    /// </summary>
    public virtual void CredLoad()
    {
        loading = true;
        credLoad = true;
    }
    /// <summary>
    /// Pauses the title particles and returns the camera and shockwave to rest. It switches to the
    /// game's fog, enters the game and ends the pause through the global object, equips the player
    /// and puts the dino back to Sleep.
    /// </summary>
    public virtual void Play()
    {
        if (parts)
        {
            int i = 0;
            foreach (ParticleSystem part in particles)
            {
                part.Pause();
                i++;
            }
        }

        int restX = -10000;
        Vector3 camPos = cam.position;
        camPos.x = restX;
        cam.position = camPos;
        horMag = 0;

        int restScale = 1;
        Vector3 shockScale = Shockwave.localScale;
        shockScale.x = restScale;
        shockScale.y = restScale;
        shockScale.z = restScale;
        Shockwave.localScale = shockScale;
        cam.camera.enabled = false;

        RenderSettings.fogEndDistance = 2500;
        RenderSettings.fogStartDistance = 1500;

        global.EnterGame();
        global.EndPause();
        player.SendMessage("EquipAll");
        player.SendMessage("LoadSkin");
        RenderSettings.fogColor = Color.black;
        trippy.hitTime = 4.9f;
        thatFuckingLine.enabled = true;

        foreach (AnimationState state in dino)
        {
            state.speed = 0.2f;
        }
        dino.Play("Sleep");
    }
}
