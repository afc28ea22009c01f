/*
 * Runs one whole play session of a game in which a ball orbits a central column. Start reads saved
 * progress and the chosen mode from PlayerPrefs, builds the first three track pieces, and sets up
 * menus, ads and localization. Update turns taps into menu actions, the first-touch start or
 * jumps, and each frame it orbits the ball container around the middle object and tracks which
 * piece the ball is on. BallTrigger and BallCollision react to tagged objects by scoring,
 * collecting gems or ending the run, and each advance calls CreateSlide, which builds the next
 * piece and trims the oldest. GameOver shows the result overlay and saves scores, while Reload
 * writes all progress back and reloads the scene, which is how mode, ball and texture choices take
 * effect; static counters survive those reloads and pace the gift and ad offers.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;
using Heyzap;
using PrideVex;
using UnityEngine.SocialPlatforms;
using UnityEngine.Purchasing;



public class Container : MonoBehaviour
{

    // game mode select variables
    public GameMode mymode;
    /// <summary>
    /// Persisted mode code: Start maps 101 to Classic and 102 to Climb and falls back to 101 for
    /// any other value; select_smash_mode stores 103 before reloading.
    /// </summary>
    public int selected_mode;
    /// <summary>
    /// Set in Start on loads that show the rewarded-video button; GameOver then gives the video
    /// offer priority over the gem reward icon.
    /// </summary>
    public bool is_videoad_active;
    /// <summary>
    /// While true, Reload returns at once; GameOver sets it for 1.6 seconds whenever the video
    /// offer is shown, so taps in that window do not reload the scene.
    /// </summary>
    public bool money_maker;
    public bool is_select_gamemode;


    // CLIMB GAME MODE VARIABLES-- BIG DEAL
    public GameObject GAMEMODES;
    public GameObject BGCLIMB; // backround  animation for climb mode is here
    /// <summary>
    /// Assigned only in Climb mode, and the first touch fires its "go" trigger only in that mode,
    /// so it stays null in Classic.
    /// </summary>
    Animator myanimatorBGCLIMB;
    /// <summary>
    /// Set when the ball breaks a smashable block; the next TRIGGERSMASH consumes it, and reaching
    /// a TRIGGERSMASH while it is false ends the run.
    /// </summary>
    public bool is_smashed;
    /// <summary>
    /// Smash-mode bookkeeping for CreateSlide: this flag marks that a ground-level block is down,
    /// blocking another until the counters reset.
    /// </summary>
    public bool is_smash_land_placed;
    /// <summary>
    /// Counts obstacles placed in Smash mode; every fourth one forces a ground-level block if none
    /// is down.
    /// </summary>
    public int smash_land_counter;
    /// <summary>
    /// Counter value at which the ground-block flag and the counter reset, recorded as three
    /// placements after a ground block.
    /// </summary>
    public int smash_land_after_counter;


    public bool _____CLIMB_VARS_BEGIN;
    public GameObject climbMode;
    /// <summary>
    /// Prefab instantiated by CreateSlide for each Climb platform; the scene objects below are
    /// toggled, turned and raised by the collision handlers as the ball climbs.
    /// </summary>
    public GameObject jumpSlide;
    public GameObject bottomSlide;
    public GameObject jumpCheck;
    public GameObject jumpHolder;
    public GameObject fallCheck;
    public GameObject extraMiddle;
    public GameObject fallHit;
    /// <summary>
    /// The platform the ball must land on next in Climb mode; set to the first platform built and
    /// advanced one place in slides on each landing, with jumpCheck turned to match its rotation.
    /// </summary>
    GameObject targetJumpSlide;
    /// <summary>
    /// Fake ball's local position saved at Climb start and restored on every landing, so each jump
    /// starts from the same height.
    /// </summary>
    Vector3 fakeballInitialPos;
    /// <summary>
    /// Running Y angle of the newest Climb platform; each new platform is turned further from it,
    /// so the path spirals.
    /// </summary>
    float lastJumpSlideAngle;
    public bool _____CLIMB_VARS_END;



    // main game objects
    public GameObject ball, fakeball, boom, slide, middle;
    /// <summary>
    /// One ball object per character id; Start activates balls[characterid] as the visible ball.
    /// </summary>
    public GameObject[] balls;
    public GameObject BallContainer;
    public GameObject outCollider;
    public GameObject particles;
    public GameObject TRIGGER, TRIGGERSMASH;
    /// <summary>
    /// Particle emitter whose world velocity is set to 10 on start and back to 0 on every failure,
    /// moving or freezing the star field.
    /// </summary>
    ParticleEmitter stars;
    public GameObject PLAYICON, PLAYICON2; // active when select video ad
    public GameObject REWARDICON1, REWARDICON2; // ball or texture are unlocked when gameover view
    /// <summary>
    /// check_locks sets these when any ball or texture slot is still locked; GameOver only shows a
    /// reward icon while one of them is true.
    /// </summary>
    public bool reward1, reward2; // is there any color to unlock?

    //to unlocked objects information
    public int[] is_unlocked;
    /// <summary>
    /// In both arrays a value of 1 marks an unlocked item. Slots 1..15 (balls) and 1..7 (textures)
    /// are loaded and saved under keys with the same number, while slot 0 keeps its serialized
    /// value; check_locks walks 0..15 and 0..7, so the arrays need at least 16 and 8 entries.
    /// </summary>
    public int[] is_unlocked_texture;
    public GameObject[] lockers; //black background balls
    public GameObject[] texturelockers;

    //to show selected objects information
    public GameObject[] checklockers; // white check balls
    public GameObject[] texturechecklockers;


    // things to be collected
    public GameObject debris;
    public GameObject debris_smash;
    public GameObject gem;
    /// <summary>
    /// Gem prefabs indexed by ColorManager's colorset, so each gem spawned matches the palette
    /// active when its piece is built.
    /// </summary>
    public GameObject[] gemset;
    public Material[] materials;

    // sounds
    public AudioSource[] successsounds7; // for texture-based level up music, 7 ton
    /// <summary>
    /// Set by every failure path; it blocks UI handling, jumps and the orbit loop in Update and
    /// keeps a second failure from scheduling GameOver again in Climb.
    /// </summary>
    public bool is_gameover;
    /// <summary>
    /// Set by active_rotating when the ball intro ends; both jumps and orbiting wait for it.
    /// </summary>
    public bool is_rotating;
    public AudioSource opening, start, over, errorsound, gemsound, gemcollect, giftopen, cheers, Glass;

    /// <summary>
    /// Set by the first touch; from then on UI selections are ignored and taps become jumps.
    /// </summary>
    public bool is_game_start;
    /// <summary>
    /// Set when a menu is opened from the start screen; LoadOverlays checks it to decide how to
    /// close, and while it is true the first touch does not start the game.
    /// </summary>
    public bool is_start_back;
    public bool is_starter_active;
    public bool active_banner_ad;

    // rotation and velocity vars
    float middle_turner;
    float difficulty;
    /// <summary>
    /// Frames per full orbit: Update turns the container 360 / rotationSpeed degrees each frame, so
    /// a smaller value means a faster orbit; Start sets 95 for Classic and 128 for Climb.
    /// </summary>
    float rotationSpeed;
    /// <summary>
    /// Spin of the visible ball about its X axis in degrees per second, raised from 1000 toward
    /// 1200 during play.
    /// </summary>
    float ballrotationspeed;

    // animators
    Animator myanimatorBG;
    Animator myanimatorLOGO;
    Animator myanimatorBALL;
    Animator myanimatorSTARTER;
    Animator myanimatorHIGHSCORE;

    // in game texts
    public Text highscoreText;
    public Text endscoreText;
    public Text scoreText; // in-game text
    public Text timeText;
    public Text gemscoreText;
    public Text giftText;
    public Text tapToPlay;

    /// <summary>
    /// Points in the current run only; each run starts from a scene load, which resets it to 0.
    /// </summary>
    int score;
    int musicscore;
    public int highscore;
    public int gemscore;
    /// <summary>
    /// Lower bound of the random debris gap in CreateSlide: 5 while score is 8 or less, 4 after
    /// that, so spacing tightens as the run goes on.
    /// </summary>
    public int dif_bottom_value;
    /// <summary>
    /// Gems granted by the gift button; giftpointcalc lowers it by 10 per gift shown, never below
    /// 10.
    /// </summary>
    public int giftpoint;

    //playerprefs
    public int is_sound_off;
    public NativeShare myshare;
    /// <summary>
    /// When true, LoadOverlays reloads the scene instead of just closing the menu, so Start builds
    /// the scene with the newly unlocked ball or texture.
    /// </summary>
    public bool is_something_unlocked;
    /// <summary>
    /// in_video_ad covers the start-screen video with its gift box and in_video_ad2 the one from
    /// call_ad_gameover; while either is set, Update registers the matching result listener.
    /// </summary>
    public bool in_video_ad, in_video_ad2, is_video_ad_click;
    public bool in_menu;

    //hash table initialize
    Hashtable ht;

    // MENU GAMEOVER ELEMENTS
    public GameObject GAMEOVERBG, GAMEOVERBG_OVERLAYS, GAMESTART_OVERLAYS, GAMEOVERBG_BALLS, GAMEOVERBG_MODES, GAMEOVERBG_TEXTURES;
    public GameObject LOGO, VIDEOAD;
    public GameObject GIFT, GIFT_SPARK, GIFT_SPARK2;
    public GameObject TAPTOPLAY;
    public GameObject SOUNDON, SOUNDOFF;
    public GameObject GIFTBOX, GIFTBOX2, GIFTBOX3, VIDEOADREWARD;
    Animator myanimatorGIFTBOX;
    Animator myanimatorVIDEOADREWARD;
    public Purchaser mypurchaser;

    /// <summary>
    /// The track piece the ball is on; SlideChange and BallCollision tag the old one "slide_passed"
    /// as they move on.
    /// </summary>
    GameObject activeSlide;
    /// <summary>
    /// Start first takes the visible ball's Rigidbody, then replaces it with the fake ball's, so
    /// jump impulses and the Destroy calls on failure act on the fake ball's body.
    /// </summary>
    Rigidbody ballRb;

    /// <summary>
    /// slideIndex counts pieces passed (derived from container height in Classic, counted per
    /// landing in Climb); totalSlides counts every piece ever built and sets each new piece's
    /// height and debris range.
    /// </summary>
    public int slideIndex, totalSlides, preIndex;
    public int firsthighscore;
    public int howtoplayover;

    /// <summary>
    /// Live track pieces, oldest first; CreateSlide appends each new piece and drops the front one
    /// once the list is full.
    /// </summary>
    ArrayList slides = new ArrayList();

    public bool colortemp = true;
    /// <summary>
    /// Gem price of one ball or texture, and the balance GameOver requires before showing a reward
    /// icon.
    /// </summary>
    public int gemunlockamount = 200;
    /// <summary>
    /// Global slot of the last placed obstacle, with 8 slots per piece; starting at 7 means piece
    /// 0's range 0..7 gets no loop pass, so the first piece has no debris.
    /// </summary>
    public int debrisIndex = 7;
    public int howtoplayscore = 1;

    /// <summary>
    /// Base height of Climb platforms: platform n sits at -0.5 + (n + 1) * 1.2 and the container
    /// rests 0.6 above the base, so 1.2 is the step used by the camera, checks and container.
    /// </summary>
    float jumpSlideStartY = -0.5f;
    /// <summary>
    /// Camera height before any landing; each landing raises the camera target by 1.2.
    /// </summary>
    float camStartY = 1.6f;
    /// <summary>
    /// Set by a jump tap and cleared on landing, allowing one jump at a time; the frozen flag stops
    /// the visible ball following the fake ball after a Climb landing until the next plane contact.
    /// </summary>
    bool isJumping = false;
    bool isJumpingFrozen = false;

    public GameObject playButton;
    public GameObject scoreTxt; // in-game text
    public GameObject gemscoreTxt;
    /// <summary>
    /// Leaderboard used by SendScore and ShowLeaderBoard; Start replaces it with the one for the
    /// selected mode.
    /// </summary>
    string leaderBoardID = "YOUR_LEADERBOARD_ID_CLASSIC";

    float lasttime;
    /// <summary>
    /// Selected ball, used as an index into balls, checklockers and lockers and persisted by
    /// Reload.
    /// </summary>
    int characterid;
    public int textureid;
    bool isAuthenticatedToGameCenter = false;

    public int is_howtoplay;
    /// <summary>
    /// Static, so it keeps its value across scene reloads in one process: false only in the first
    /// scene, and Reload sets it, so later loads show the banner at once and skip the two-second
    /// tap delay.
    /// </summary>
    public static bool is_launch;
    /// <summary>
    /// Set when a rewarded video completes; loadadintersitial then skips one interstitial and
    /// clears it.
    /// </summary>
    public static bool is_watched;
    /// <summary>
    /// Incremented once per scene load and never reset in a process; with ad_frecuency 6, loads 5,
    /// 11, 17... offer the video and loads 6, 12, 18... may show an interstitial after game over.
    /// </summary>
    public static int video_ad_controller;
    public static int int_ad_controller;
    /// <summary>
    /// Another per-load static counter, read only by the gift schedule in Start.
    /// </summary>
    public static int gift_controller;
    /// <summary>
    /// Persisted stage of the gift schedule: below 6 before the first gift, 6 after it, and 18 once
    /// the second gift has been given.
    /// </summary>
    public int gift_controller_fifth;
    /// <summary>
    /// While true, Update ignores taps entirely; set for two seconds on a first launch and while
    /// the rewarded gift box plays.
    /// </summary>
    public bool launch_delay;
    /// <summary>
    /// Set for localized languages other than "tr" and "zh-CN"; the best-score label then uses a
    /// smaller font once the best reaches three digits.
    /// </summary>
    public bool scale_highscore;
    /// <summary>
    /// Countdown of forced short gaps: while it is 0 or more and score is above 8, CreateSlide uses
    /// a gap of 4; -1 means no run is active.
    /// </summary>
    public int boost;
    /// <summary>
    /// One chance in this many, per piece advance, to start a boost run of 3.
    /// </summary>
    public int boost_frecuency;
    /// <summary>
    /// Number of new bests set by TRIGGER hits in this run; GameOver plays the best-score animation
    /// only if it is positive and the run began with a nonzero best.
    /// </summary>
    public int is_cheers;

    /// <summary>
    /// Best score as loaded in Start, kept so GameOver can tell whether a best existed before this
    /// run.
    /// </summary>
    public int ex_highscore;


    // LATE GAMEOVER FEATURE
    public int ad_frecuency;
    public float t;

    // adding for camera updates
    public GameCamera gameCamera;

    // Investigating an error related to the Language Manager changing
    // after returning to the game - storing here for use between scenes:
    public LanguageManager myLanguageManager;

    /// <summary>
    /// Static guard so the Play Games setup and sign-in run once per process rather than on every
    /// scene reload.
    /// </summary>
    public static bool isGooglePlayCalled;

    void Awake()
    {
        // Disabling vSync lets targetFrameRate apply; the orbit in Update moves a fixed angle per
        // frame, so its speed depends on this 60 fps cap, which Update also reasserts.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        if (!isGooglePlayCalled)
        {
            isGooglePlayCalled = true;

            // Default client configuration; activating the platform makes it the Social backend,
            // so Social.localUser and Social.ReportScore go through Play Games.
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .Build();
            PlayGamesPlatform.InitializeInstance(config);

            PlayGamesPlatform.DebugLogEnabled = true;
            // Activate the Google Play Games platform
            PlayGamesPlatform.Activate();
            // Sign-in completes asynchronously and its result is only logged; ShowLeaderBoard and
            // SendScore check the authenticated flag themselves.
            Social.localUser.Authenticate(success => {
                if (success)
                {
                    Debug.Log("You've successfully logged in");
                }
                else
                {
                    Debug.Log("Login failed for some reason");
                }
            });
        }
    }

    void Start()
    {
        
        // GetInt returns 0 for a missing key, so a first launch fails the check below and starts
        // in Classic.
        selected_mode=PlayerPrefs.GetInt("selected_mode");

        if (selected_mode!=101 && selected_mode!=102 && selected_mode!=103)
            selected_mode=101;
        
        if (selected_mode==103) // smash mode contains major bug, normalize for now.
            selected_mode=101;

        // Each mode reads its own best-score key and leaderboard; Climb also enables its scene
        // objects and moves the gift panel, mode button and spark to positions for that layout.
        switch(selected_mode){
            case 101:
                mymode=GameMode.Classic;
                highscore = PlayerPrefs.GetInt("highscore");
                leaderBoardID = "YOUR_LEADERBOARD_ID_CLASSIC";
                break;
            case 102:
                mymode=GameMode.Climb;
                highscore = PlayerPrefs.GetInt("highscore2");
                leaderBoardID = "YOUR_LEADERBOARD_ID_CLIMB";
                climbMode.SetActive(true);

                RectTransform giftport2= GIFT.GetComponent<RectTransform>();
                giftport2.localPosition = new Vector3(giftport2.localPosition.x, -264f, giftport2.localPosition.z); // ---> gift portal

               
                RectTransform gpport2= GAMEMODES.GetComponent<RectTransform>();
                gpport2.localPosition = new Vector3(gpport2.localPosition.x, 388f, gpport2.localPosition.z);

                GIFT_SPARK.transform.position = new Vector3(GIFT_SPARK.transform.position.x, -0.1f, GIFT_SPARK.transform.position.z);

                BGCLIMB.SetActive(true);
                myanimatorBGCLIMB = BGCLIMB.GetComponent<Animator>();
                break;
            case 103:
                break;
            default:
                mymode=GameMode.Classic;
                highscore = PlayerPrefs.GetInt("highscore");
                break;
        }


        // boost -1 means no forced-gap run is active when play starts.
        is_cheers=0;
        boost=-1;
        boost_frecuency=16;
        Utilities.Check();

        // For example 1080x1920 gives 0.5625 and keeps the default layout, while 1536x2048 gives
        // 0.75 and moves the score texts apart.
        float ScreenRatio= (float) Screen.width/ Screen.height;

        if (ScreenRatio > 0.7f) // for wider screens, arrange in-game score text for better visibility
        {
            scoreTxt.transform.localPosition= new Vector3(180, scoreTxt.transform.localPosition.y, scoreTxt.transform.localPosition.z);
            gemscoreTxt.transform.localPosition= new Vector3(-270, gemscoreTxt.transform.localPosition.y, gemscoreTxt.transform.localPosition.z);
        }



        //localization
        myLanguageManager = LanguageManager.Instance;
        ad_frecuency = 6;

        // default lang
        string myDefLanguage = myLanguageManager.GetSupportedSystemLanguageCode();

        Debug.Log("System Language!!!!!!!!!!: " + myDefLanguage);
        // Only supported, non-English system languages are applied; English and any unsupported
        // language fall back to English.
        if (myLanguageManager.IsCultureSupported(myDefLanguage) && myDefLanguage != "en")
        {
            myLanguageManager.ChangeLanguage(myDefLanguage);
            if (myDefLanguage != "tr" && myDefLanguage != "zh-CN")
                scale_highscore = true;

            // For "zh-CN" the tap hint and best label get larger font sizes and the built-in Arial
            // font.
            if (myDefLanguage == "zh-CN")
            {
                tapToPlay.fontSize = 120;
                highscoreText.fontSize = 140;


                tapToPlay.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
                highscoreText.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
            }
        }
        else
        {
            myLanguageManager.ChangeLanguage("en");
        }

        Debug.Log(LanguageManager.Instance.GetTextValue("SmartLocalization.Share1"));
        is_starter_active = true;

        // The ad SDK is started and a rewarded video prefetched here so later IsAvailable checks
        // can succeed; the promo request is skipped when ads have been removed.
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZIncentivizedAd.Fetch();
        if (!Utilities.bannerRemoved)
            TelbetorPromo.RequestTelbetorPromo();

        AuthenticateToGameCenter();

        // default states
        is_something_unlocked = false;
        // Must run before GameOver, which reads the reward flags it sets, and it hides the locker
        // overlays of unlocked items.
        check_locks();
        is_sound_off = PlayerPrefs.GetInt("is_sound_off");
        if (is_sound_off != 1)
            opening.Play();

        // Both ids default to 0 and index checklockers, texturechecklockers and balls, so stored
        // values must stay within those arrays.
        characterid = PlayerPrefs.GetInt("characterid");
        textureid = PlayerPrefs.GetInt("textureid");
        checklockers[characterid].SetActive(true);
        texturechecklockers[textureid].SetActive(true);
        is_howtoplay = PlayerPrefs.GetInt("is_howtoplay");
        if (is_sound_off == 1)
        {
            SOUNDON.SetActive(false);
            SOUNDOFF.SetActive(true);
        }
        else
        {
            SOUNDON.SetActive(true);
            SOUNDOFF.SetActive(false);
        }


        // The selected ball is activated here; its body is not the one jumps act on (see ballRb).
        ball = balls[characterid];
        ball.SetActive(true);
        ballRb = ball.GetComponent<Rigidbody>();

        // initial texts
        endscoreText.text = "0";
        myanimatorHIGHSCORE = highscoreText.GetComponent<Animator>(); // initialize animator
        myanimatorBG = GAMEOVERBG.GetComponent<Animator>();
        myanimatorLOGO = LOGO.GetComponent<Animator>();
        myanimatorBALL = BallContainer.GetComponent<Animator>();
        myanimatorSTARTER = GAMESTART_OVERLAYS.GetComponent<Animator>();


        gemscore = PlayerPrefs.GetInt("gemscore");

        ex_highscore = highscore;
        tapToPlay.text = LanguageManager.Instance.GetTextValue("SmartLocalization.Howto");

        highscoreText.text = LanguageManager.Instance.GetTextValue("SmartLocalization.Best") + highscore.ToString();

        // Example: a best of 120 gets size 90, a best of 45 gets size 100.
        if (scale_highscore)
        {
            if (highscore > 99)
                highscoreText.fontSize = 90;
            else
                highscoreText.fontSize = 100;
        }

        gemscoreText.text = gemscore.ToString();
        // Palette history restored before TextureInitialize and ColorInitialize below use it;
        // Reload writes these back.
        Singleton<ColorManager>.Instance.prebgcolor = PlayerPrefs.GetInt("prebgcolor");
        Singleton<ColorManager>.Instance.preprebgcolor = PlayerPrefs.GetInt("preprebgcolor");
        Singleton<ColorManager>.Instance.lastcolor = PlayerPrefs.GetInt("lastcolor");
        scoreText.text = score.ToString();

        endscoreText.text = score.ToString();
        stars = particles.GetComponent<ParticleEmitter>();
        middle_turner = middle.transform.rotation.y;

        //texture choice
        Singleton<ColorManager>.Instance.TextureInitialize(textureid);

        // default colors
        Singleton<ColorManager>.Instance.ColorInitialize();

        // With ad_frecuency 6 the remainder is 5 on loads 5, 11, 17 and so on, which are the loads
        // that show the video button.
        video_ad_controller++;
        if (video_ad_controller % ad_frecuency == (ad_frecuency - 1))
        {
            VIDEOAD.SetActive(true);
            is_videoad_active = true;
        }

        // A first launch reads 0, so giftpoint becomes 60 in memory; it is saved only when
        // giftpointcalc or Reload runs.
        giftpoint = PlayerPrefs.GetInt("giftpoint");
        gift_controller_fifth = PlayerPrefs.GetInt("gift_controller_fifth");
        if (giftpoint < 10)// there is something wrong
        {
            giftpoint = 60;
            giftText.text = giftpoint.ToString();
        }

        // Traced for a fresh install: load 2 shows the gift and sets the stage to 6, load 6 shows
        // it and sets the stage to 18, after that it appears whenever the load count is a multiple
        // of 18. In later processes the stage is already 18, so only the last rule applies.
        gift_controller++;
        if (gift_controller == 2 && gift_controller_fifth < ad_frecuency)
        {
            giftpointcalc();
            GIFT.SetActive(true);
            PlayerPrefs.SetInt("gift_controller_fifth", ad_frecuency);
        }
        else if (gift_controller == ad_frecuency && gift_controller_fifth == ad_frecuency)
        {
            giftpointcalc();
            GIFT.SetActive(true);
            PlayerPrefs.SetInt("gift_controller_fifth", ad_frecuency * 3);
        }
        else if (gift_controller % (ad_frecuency * 3) == 0)
        {
            giftpointcalc();
            GIFT.SetActive(true);
        }



        // The banner shows here only on reloads, since is_launch is false in the first scene of a
        // process.
        if (!Utilities.bannerRemoved && is_launch)
        {
            HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = HZBannerShowOptions.POSITION_BOTTOM });

        }



        // slide initial create
        for (int i = 0; i < 3; i++)
        {
            // Three pieces are built up front; in Classic the first has no debris, and afterwards
            // each piece advance adds one more.
            CreateSlide();
        }
        // ball initial physics initial
        ballRb = fakeball.GetComponent<Rigidbody>();

        // Climb starts slower: 360 / 128 gives 2.81 degrees per frame against 3.78 in Classic.
        if (mymode == GameMode.Climb)
            rotationSpeed = 128f;
        else
            rotationSpeed = 95f;

        // Ball spin starts at 1000 degrees per second and grows in Update.
        ballrotationspeed = 1000;

        // Reload stores is_howtoplay as 3, so the tap hint shows only until the first reload.
        if (is_howtoplay != 3)
        {
            is_howtoplay = 3;
            TAPTOPLAY.SetActive(true);
        }

        // set start delay!
        if (is_launch == false)
        {
            // In the first scene of a process taps are ignored for two seconds.
            launch_delay = true;
            Invoke("remove_launch_delay", 2f);
        }
        // Climb has no ball intro: its animator is destroyed, so the first touch calls
        // active_rotating directly; the container is placed at -0.5 + 0.6 = 0.1 and the camera at
        // 1.6.
        if (mymode == GameMode.Climb)// CLIMB START SPECIFIC
        {
            fakeballInitialPos = fakeball.transform.localPosition;
            Destroy(myanimatorBALL);
            BallContainer.transform.position = new Vector3(BallContainer.transform.position.x, jumpSlideStartY + 0.6f, BallContainer.transform.position.z);
            gameCamera.targetY = camStartY;
            gameCamera.transform.position = new Vector3(gameCamera.transform.position.x, camStartY, gameCamera.transform.position.z);
        }
    }


    /// <summary>
    /// Invoked by name two seconds after a first launch to let taps through.
    /// </summary>
    public void remove_launch_delay()
    {
        launch_delay = false;
    }

    /// <summary>
    /// Lowers the gift value by 10 per gift shown while it is above 10 and saves it: 60, 50, 40,
    /// 30, 20, 10, then it stays at 10. The font change applies only when the new value is exactly
    /// 100.
    /// </summary>
    public void giftpointcalc()
    {
        if (giftpoint > 10)
        {
            giftpoint = giftpoint - 10;
            if (giftpoint == 100)
                giftText.fontSize = 75;

            giftText.text = giftpoint.ToString();


            PlayerPrefs.SetInt("giftpoint", giftpoint);
            PlayerPrefs.Save();
        }
        else
        {
            giftText.text = giftpoint.ToString();

            PlayerPrefs.SetInt("giftpoint", giftpoint);
            PlayerPrefs.Save();
        }
    }

    public void load_video_ad()
    {
    }


    // locking and unlocking features

    public void check_locks()
    {
        // Reads the flags saved by Reload and the unlock methods; a missing key reads as 0,
        // meaning locked.
        is_unlocked_texture[1] = PlayerPrefs.GetInt("is_unlocked_texture1");
        is_unlocked_texture[2] = PlayerPrefs.GetInt("is_unlocked_texture2");
        is_unlocked_texture[3] = PlayerPrefs.GetInt("is_unlocked_texture3");
        is_unlocked_texture[4] = PlayerPrefs.GetInt("is_unlocked_texture4");
        is_unlocked_texture[5] = PlayerPrefs.GetInt("is_unlocked_texture5");
        is_unlocked_texture[6] = PlayerPrefs.GetInt("is_unlocked_texture6");
        is_unlocked_texture[7] = PlayerPrefs.GetInt("is_unlocked_texture7");
        is_unlocked[1] = PlayerPrefs.GetInt("is_unlocked1");
        is_unlocked[2] = PlayerPrefs.GetInt("is_unlocked2");
        is_unlocked[3] = PlayerPrefs.GetInt("is_unlocked3");
        is_unlocked[4] = PlayerPrefs.GetInt("is_unlocked4");
        is_unlocked[5] = PlayerPrefs.GetInt("is_unlocked5");
        is_unlocked[6] = PlayerPrefs.GetInt("is_unlocked6");
        is_unlocked[7] = PlayerPrefs.GetInt("is_unlocked7");
        is_unlocked[8] = PlayerPrefs.GetInt("is_unlocked8");
        is_unlocked[9] = PlayerPrefs.GetInt("is_unlocked9");
        is_unlocked[10] = PlayerPrefs.GetInt("is_unlocked10");
        is_unlocked[11] = PlayerPrefs.GetInt("is_unlocked11");
        is_unlocked[12] = PlayerPrefs.GetInt("is_unlocked12");
        is_unlocked[13] = PlayerPrefs.GetInt("is_unlocked13");
        is_unlocked[14] = PlayerPrefs.GetInt("is_unlocked14");
        is_unlocked[15] = PlayerPrefs.GetInt("is_unlocked15");

        // Each unlocked ball hides its black locker; any slot not equal to 1, including slot 0
        // with its serialized value, sets reward1.
        for (int i = 0; i < 16; i++)
        {
            if (is_unlocked[i] == 1)
            {
                lockers[i].SetActive(false); // unlock ball texture- active = false -- nice one
            }
            else
                reward1 = true; // for reward icon in gameover
        }

        // Same pass for textures over slots 0..7, setting reward2 when any is locked.
        for (int i = 0; i < 8; i++)
        {
            if (is_unlocked_texture[i] == 1)
            {
                texturelockers[i].SetActive(false); // unlock ball texture- active = false -- nice one
            }
            else
                reward2 = true; // for reward icon in gameover
        }


    }
    /// <summary>
    /// Builds one track piece at a height taken from totalSlides, fills it with obstacles, triggers
    /// and gems for the current mode, trims the oldest piece when the list is full, then appends
    /// the new one. Callers must call it once per piece passed so heights, debris ranges and slides
    /// stay in step.
    /// </summary>
    void CreateSlide()
    {
        // Classic pieces stack downward 2 units apart: piece 0 at 0, piece 1 at -2, piece 3 at -6.
        float prevSlideY = (totalSlides * -2f);

        GameObject myslide;
        if (mymode == GameMode.Climb)
        {
            // Climb platforms go upward 1.2 apart: piece 0 at -0.5 + 1.2 = 0.7, piece 1 at 1.9.
            prevSlideY = jumpSlideStartY + (totalSlides + 1) * 1.2f;
            myslide = Instantiate(jumpSlide, new Vector3(0, prevSlideY, 0), Quaternion.identity);
            myslide.transform.parent = transform;
            myslide.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            myslide.transform.localPosition = new Vector3(0f, prevSlideY, 0);
        }
        else
        {
            myslide = Instantiate(slide, new Vector3(-1.275f, prevSlideY, 0), Quaternion.identity);
            myslide.transform.parent = transform;
            myslide.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            myslide.transform.localPosition = new Vector3(-1.275f, prevSlideY, 0);
        }
        // The first piece built becomes the active piece.
        if (activeSlide == null)
        {
            activeSlide = myslide;
        }

        // The first Climb platform becomes the first landing target.
        if (targetJumpSlide == null && mymode == GameMode.Climb)
        {
            targetJumpSlide = myslide;
        }

        // init new debris position offset
        const float debrisYposOffset = -0.08f;
        // Eight obstacle slots around one turn of a piece, 45 degrees apart and descending in Y;
        // subtracting the negative offset lifts each slot by 0.08, so slot 0 sits at y 2.26.
        Vector3[] debrisPos = new Vector3[8];
        debrisPos[0] = new Vector3(0.275f, 2.18f - debrisYposOffset, 0f);
        debrisPos[1] = new Vector3(0.56f, 1.925f - debrisYposOffset, -0.736f);
        debrisPos[2] = new Vector3(1.275f, 1.68f - debrisYposOffset, -1.025f);
        debrisPos[3] = new Vector3(2f, 1.425f - debrisYposOffset, -0.7f);
        debrisPos[4] = new Vector3(2.275f, 1.178f - debrisYposOffset, 0f);
        debrisPos[5] = new Vector3(1.985f, 0.925f - debrisYposOffset, 0.736f);
        debrisPos[6] = new Vector3(1.275f, 0.68f - debrisYposOffset, 1.025f);
        debrisPos[7] = new Vector3(0.59f, 0.44f - debrisYposOffset, 0.742f);

        // calculate debris minimum and maximum index
        int debrisIndexMin = (totalSlides * 8);
        int debrisIndexMax = debrisIndexMin + (8 - 1);

        // find where to place debris
        int newDebrisIndex = debrisIndex;

        // Classic and Smash mode comes here to create roads and debris and missions.
        if (mymode != GameMode.Climb)
        {
            // Walks forward from the last placed slot by random gaps. Trace for piece 1 (slots
            // 8..15) with debrisIndex 7: a gap of 5 reaches 12, slot 4 on this piece; a further
            // gap of 6 reaches 18, past the piece, so nothing is placed, debrisIndex stays 12 and
            // the next piece re-rolls from 12. The loop always ends because each gap is at least
            // 4.
            while (newDebrisIndex < debrisIndexMax)
            {
                // mind that score may change due to gameplay, this reveals center rating depends on score to an extent
                if (score > 8)
                    dif_bottom_value = 4;
                else
                    dif_bottom_value = 5;

                int boost_offset;

                // Exclusive upper bound of the gap, since Random.Range on ints excludes its max.
                // Classic gaps are 5..7 at score 8 or less and 4..7 above; in Smash the bound
                // drops to 7 past score 8 and 6 past 50, so gaps become 4 or 5 and no gems appear,
                // because gems need a gap above 5.
                if (mymode == GameMode.Smash)
                {
                    if (score > 50)
                        boost_offset = 6;
                    else if (score > 8)
                        boost_offset = 7;
                    else
                        boost_offset = 8;
                }
                else // classic mode allows regular density center debrises
                {
                    boost_offset = 8;
                }

                int randomInt = UnityEngine.Random.Range(dif_bottom_value, boost_offset);

                // During a boost the gap is fixed at 4 once score passes 8; boost drops by one per
                // gap rolled, so a run started at 3 forces up to four short gaps.
                if (boost >= 0 && score > 8)
                    randomInt = 4;

                boost = boost - 1;
                Debug.Log("newDebrisIndex : " + newDebrisIndex);


                newDebrisIndex += randomInt;

                // Keeps a piece's first obstacle from landing before its own first slot.
                if (newDebrisIndex < debrisIndexMin)
                {
                    newDebrisIndex = debrisIndexMin;
                }

                int newDebrisIndexOnSlide = newDebrisIndex - (totalSlides * 8);

                // Only slots that fall on this piece get an obstacle, and piece 0 never gets one.
                if (totalSlides > 0 && newDebrisIndexOnSlide < 8)
                {
                    // When the counter reaches the value recorded after a ground block, Smash may
                    // place another.
                    if (smash_land_after_counter == smash_land_counter)
                    {
                        smash_land_counter = 0;
                        is_smash_land_placed = false;
                    }


                    smash_land_counter = smash_land_counter + 1;

                    // In Smash, 0 picks a ground-level block and 1 or 2 a raised one.
                    int randomdebrissmash = UnityEngine.Random.Range(0, 3); // make decision about blocks debris or land debris.


                    // In Smash the first slot of piece 1 is moved to slot 1 and given a value
                    // other than 0, so the random pick cannot make it a ground block.
                    if (mymode == GameMode.Smash && totalSlides == 1 && newDebrisIndexOnSlide == 0)
                    {
                        newDebrisIndexOnSlide = 1;
                        randomdebrissmash = 13;
                    }


                    // Create Debris
                    Debug.Log("Slide : " + totalSlides + " Min : " + debrisIndexMin + " Max : " + debrisIndexMax + " DebrisIndex : " + newDebrisIndex + " Place on Slide : " + newDebrisIndexOnSlide);

                    // The obstacle faces its slot: slot 0 turns to 90 degrees, slot 2 to 0, slot 7
                    // to -225.
                    float myrotation = (newDebrisIndexOnSlide * -45) + 90;

                    var cubedebris = Instantiate(debris, new Vector3(0, 0, 0), Quaternion.identity);
                    cubedebris.transform.rotation = Quaternion.Euler(new Vector3(0, myrotation, 0));
                    cubedebris.transform.parent = myslide.transform;



                    // In Smash every fourth placement forces a ground block when none is down,
                    // except at slot 0 of piece 1. A ground block sits at the slot height and
                    // rules out another for the next three placements; any other block is raised
                    // 1.01 above the slot.
                    if (mymode == GameMode.Smash)
                    {
                        // in smash mode there is destructable blocks and creating land blocks.
                        if (smash_land_counter % 4 == 0 && !is_smash_land_placed)
                        {
                            if (totalSlides != 1 || newDebrisIndexOnSlide != 0) // not allow land right after first trigger
                                randomdebrissmash = 0;
                        }
                        if (randomdebrissmash == 0 && !is_smash_land_placed)
                        {
                            cubedebris.transform.localPosition = new Vector3(debrisPos[newDebrisIndexOnSlide].x, debrisPos[newDebrisIndexOnSlide].y, debrisPos[newDebrisIndexOnSlide].z);
                            smash_land_after_counter = smash_land_counter + 3;
                            is_smash_land_placed = true;
                        }
                        else
                        {
                            cubedebris.transform.localPosition = new Vector3(debrisPos[newDebrisIndexOnSlide].x, debrisPos[newDebrisIndexOnSlide].y + 1.01f, debrisPos[newDebrisIndexOnSlide].z);
                        }

                    }
                    else
                    {
                        cubedebris.transform.localPosition = debrisPos[newDebrisIndexOnSlide];
                    }

                    // The scoring trigger stays at the slot itself even when Smash raised the
                    // block above it.
                    var trigger = Instantiate(TRIGGER, new Vector3(0, 0, 0), Quaternion.identity);
                    trigger.transform.rotation = Quaternion.Euler(new Vector3(0, myrotation, 0));
                    trigger.transform.parent = myslide.transform;
                    trigger.transform.localPosition = debrisPos[newDebrisIndexOnSlide];

                    // Create Gem
                    if (randomInt > 5)
                    {

                        // Gems appear only after a wide gap (6 or 7), three slots behind the
                        // obstacle; below slot 3 they wrap to the previous piece, e.g. slot 1
                        // becomes slot 6 of the last piece in slides, since this piece is not
                        // added yet.
                        int gemIndexOnSlide = newDebrisIndexOnSlide - 3;
                        GameObject gemslide = myslide;
                        if (gemIndexOnSlide < 0)
                        {
                            gemIndexOnSlide = gemIndexOnSlide + 8;
                            gemslide = slides[slides.Count - 1] as GameObject;
                        }

                        // A gem that would land on the oldest listed piece is skipped until five
                        // pieces exist; a gem on the new piece always goes in, because IndexOf
                        // returns -1 for it.
                        if (slides.IndexOf(gemslide) != 0 || totalSlides >= 5)
                        {
                            var gem = Instantiate(gemset[Singleton<ColorManager>.Instance.colorset], new Vector3(0, 0, 0), Quaternion.identity);
                            gem.transform.rotation = Quaternion.Euler(new Vector3(0, myrotation + 45f, 0));
                            gem.transform.parent = gemslide.transform;
                            // Gem height is the slot height plus 0.16 minus the 0.08 lift already
                            // included, so a gem at slot 0 sits at 2.34.
                            gem.transform.localPosition = new Vector3(debrisPos[gemIndexOnSlide].x, debrisPos[gemIndexOnSlide].y + 0.16f + debrisYposOffset, debrisPos[gemIndexOnSlide].z);
                        }



                    }

                    // Only placed slots move debrisIndex forward; an overshoot past the piece is
                    // discarded.
                    debrisIndex = newDebrisIndex;
                }
            }
        }
        else // Climb mode comes here
        {
            // mind that score may change due to gameplay, this reveals center rating depends on score to an extent
            if (score > 8)
                dif_bottom_value = 4;
            else
                dif_bottom_value = 5;

            // Climb gets no obstacles; instead each platform is given a random turn from the same
            // gap roll.
            int boost_offset2 = 8;


            int randomInt = UnityEngine.Random.Range(dif_bottom_value, boost_offset2);
            if (boost >= 0 && score > 8)
                randomInt = 4;

            boost = boost - 1;

            // Each platform turns a further randomInt * 30 + 15 degrees: gap 5 adds -165, gap 7
            // adds -225, a boost gap of 4 adds -135.
            float my_target_rotation = lastJumpSlideAngle + ((randomInt * -30f) - 15);
            myslide.transform.rotation = Quaternion.Euler(new Vector3(0, my_target_rotation, 0));
            lastJumpSlideAngle = my_target_rotation;

            // Create Gem
            if (UnityEngine.Random.Range(0, 5) > 1)
            {
                // Reached for rolls 2, 3 or 4, three times in five; the gem holder is turned 102,
                // 132 or 162 degrees about the platform and the gem placed 1 unit out.
                int gem_index = UnityEngine.Random.Range(3, 6);
                float gem_rotation = gem_index * 30f + 12f;

                Debug.Log("Gem : " + gem_rotation);
                // An empty child holder lets the gem take the platform's rotation plus its own
                // angle.
                GameObject gemcont = new GameObject();
                gemcont.transform.parent = myslide.transform;
                gemcont.transform.localPosition = Vector3.zero;
                gemcont.transform.localRotation = Quaternion.Euler(new Vector3(0, gem_rotation, 0));

                var gem = Instantiate(gemset[Singleton<ColorManager>.Instance.colorset], new Vector3(0, 0, 0), Quaternion.identity);
                gem.transform.parent = gemcont.transform;
                gem.transform.localPosition = new Vector3(1f, 0.675f, 0f);
            }


            // Before the first landing jumpCheck is aimed at the first target platform; after that
            // BallCollision re-aims it on each landing.
            if (slideIndex == 0)
            {
                jumpCheck.transform.rotation = targetJumpSlide.transform.rotation;
            }
        }


        // Destroy old slides
        if ((totalSlides > 5 && mymode != GameMode.Climb) || (totalSlides > 6 && mymode == GameMode.Climb)) // might be decreased for higher tablets
        {
            // Once more than 5 pieces (6 in Climb) have been built, the oldest is destroyed, so
            // the list holds 6 or 7 pieces. Start builds 3, calls with totalSlides 3 to 5 only
            // add, and from 6 on each call removes one.
            GameObject oldslide = (slides[0] as GameObject);
            slides.RemoveAt(0);
            Destroy(oldslide);
        }

        // Count and list are updated last, so the code above uses this piece's own number and
        // slides does not yet contain it.
        totalSlides++;
        slides.Add(myslide);

    }

    /// <summary>
    /// Handles trigger volumes by tag with separate checks; a TRIGGER scores and the other tags
    /// gate, break, collect or fail depending on mode.
    /// </summary>
    public void BallTrigger(Collider col)
    {
        if (col.gameObject.tag == "TRIGGER")
        {
            // The sound and any color change are delayed 0.2 s; successplay reads score when it
            // runs.
            Invoke("successplay", 0.2f);

            score = score + 1;
            musicscore = musicscore + 1;
            firsthighscore = score;
            scoreText.text = score.ToString();
            endscoreText.text = score.ToString();
            // A new best shows on the label at once but is saved only by GameOver or Reload.
            if (score > highscore)
            {
                is_cheers = is_cheers + 1;
                highscore = score;
                highscoreText.text = LanguageManager.Instance.GetTextValue("SmartLocalization.Best") + highscore.ToString();

                if (scale_highscore)
                {

                    if (highscore > 99)
                        highscoreText.fontSize = 90;
                    else
                        highscoreText.fontSize = 100;
                }

            }
        }

        if (col.gameObject.tag == "TRIGGERSMASH")
        {


            // Passing this gate needs a block broken since the last gate; otherwise the run ends
            // and GameOver follows 0.6 s later.
            if (!is_smashed)
            {
                is_gameover = true;
                stars.worldVelocity = new Vector3(0, 0, 0);
                if (is_sound_off != 1)
                    over.Play();


                Invoke("GameOver", 0.6f);
            }
            else
            {
                is_smashed = false;
            }

        }


        // Breaking a smashable block hides its mesh, shows its first child (particles) and scores
        // at once, without the delay used for TRIGGER.
        if (col.gameObject.tag == "debrissmasher")
        {
            is_smashed = true;
            var mymesh = col.gameObject.GetComponent<MeshRenderer>();
            mymesh.enabled = false;

            var myparticle = col.gameObject.transform.GetChild(0);
            myparticle.gameObject.SetActive(true);
            score = score + 1;
            scoreText.text = score.ToString();
            endscoreText.text = score.ToString();
            if (score > highscore)
            {
                highscore = score;
                highscoreText.text = LanguageManager.Instance.GetTextValue("SmartLocalization.Best") + highscore.ToString();

                if (scale_highscore)
                {

                    if (highscore > 99)
                        highscoreText.fontSize = 90;
                    else
                        highscoreText.fontSize = 100;
                }
            }
            if (is_sound_off != 1)
                Glass.Play();

            successplay();

        }


        // Gems count at once but are saved only at game over, reload or an unlock.
        if (col.gameObject.tag == "Gem")
        {
            gemscore = gemscore + 1;
            musicscore = musicscore + 1;
            if (is_sound_off != 1)
                gemsound.Play();

            gemscoreText.text = gemscore.ToString();
            Destroy(col.gameObject);

        }


        // CLIMB MODE BALL COLLISION AND TRIGGER CONTROLS

        if (mymode == GameMode.Climb)
        {
            // Reaching the success zone enables jumpHolder, whose contact BallCollision treats as
            // a landing.
            if (col.gameObject.tag == "jumpSuccess")
            {
                jumpHolder.SetActive(true);
            }

            // Hitting a platform's underside during a jump ends the run with an explosion.
            if (col.gameObject.tag == "jumpSlideBottom" && isJumping && !is_gameover)
            {
                Debug.Log("FAIL!!!");
                Destroy(ballRb);
                ball.SetActive(false);
                is_gameover = true;
                stars.worldVelocity = new Vector3(0, 0, 0);
                Instantiate(boom, new Vector3(ball.transform.position.x, ball.transform.position.y, ball.transform.position.z), Quaternion.identity);

                if (is_sound_off != 1)
                    over.Play();


                Invoke("GameOver", 0.6f);
            }

            // Falling past a platform turns on gravity for the visible ball and shows fallHit;
            // Update keeps orbiting while that gravity is on.
            if (col.gameObject.tag == "jumpSlideFall" && !is_gameover) // jump failure, kind of different
            {
                is_gameover = true;
                stars.worldVelocity = new Vector3(0, 0, 0);
                fallHit.SetActive(true);
                ball.GetComponent<Rigidbody>().useGravity = true;

                Invoke("GameOver", 0.6f);
            }

            // The fall ends here with an explosion; GameOver is already scheduled by the fall
            // check above.
            if (col.gameObject.tag == "jumpSlideFallHit")
            {
                Destroy(ballRb);
                ball.SetActive(false);

                Instantiate(boom, new Vector3(ball.transform.position.x, ball.transform.position.y, ball.transform.position.z), Quaternion.identity);
                if (is_sound_off != 1)
                    over.Play();

            }


        }


    }


    /// <summary>
    /// Plays the note for the current score and shifts the color every fourth point: score 29 uses
    /// index 0, and transitions happen at scores 5, 9, 13 and so on.
    /// </summary>
    public void successplay()
    {
        if (is_sound_off != 1)
            successsounds7[(score - 1) % 28].Play();

        if ((score - 1) % 4 == 0 && score > 3)
        {
            Singleton<ColorManager>.Instance.ColorTransition();
        }
    }

    /// <summary>
    /// Moves activeSlide to the next listed piece, rolls for a boost and builds one more piece; the
    /// pieces built in advance ensure a next piece exists.
    /// </summary>
    private void SlideChange()
    {
        activeSlide = slides[slides.IndexOf(activeSlide) + 1] as GameObject;
        activeSlide.tag = "slide_passed";
       
        int boosted = UnityEngine.Random.Range(0, boost_frecuency);
        if (boost < 0 && boosted == 0)
            boost = 3;


        CreateSlide();
    }


    // ball collision check
    public void BallCollision(Collision col)
    {
        // Contact with a plane ends the jump and releases the frozen state set on a Climb landing.
        if (col.gameObject.tag == "planeslide")
        {
            isJumping = false;
            isJumpingFrozen = false;
        }

        // Touching a piece other than the active one advances the index, logs the time since the
        // last advance and builds the next piece.
        if (col.gameObject.tag == "slide")// SLIDE COLLISION
        {
        
            isJumping = false;

            if (col.gameObject != activeSlide)
            {
                activeSlide.tag = "slide_passed";
                activeSlide = col.gameObject;

                slideIndex = slideIndex + 1;
                // Time
                float xT = Time.time - lasttime;
                timeText.text = xT.ToString();
                lasttime = Time.time;
                // With no boost active, one roll in boost_frecuency starts a run of 3.
                int boosted = UnityEngine.Random.Range(0, boost_frecuency);

                if (boost < 0 && boosted == 0)
                    boost = 3;

                boost = boost - 1;

                CreateSlide();
            }



        }
        else if (col.gameObject.tag == "debris")
        {
            // Hitting debris destroys the fake ball's body, hides the visible ball, spawns the
            // explosion and schedules GameOver 0.6 s later.
            Destroy(ballRb);
            ball.SetActive(false);
            is_gameover = true;
            stars.worldVelocity = new Vector3(0, 0, 0);
            Instantiate(boom, new Vector3(ball.transform.position.x, ball.transform.position.y, ball.transform.position.z), Quaternion.identity);
            if (is_sound_off != 1)
                over.Play();


            Invoke("GameOver", 0.6f);
        }
        else if (col.gameObject.tag == "jumpHolder" && !is_gameover)
        {
            // A Climb landing: the visible ball stops following the fake ball, which is put back
            // at its start height.
            isJumpingFrozen = true;

            // reset fakeball
            fakeball.transform.localPosition = fakeballInitialPos;
            slideIndex++;
            if (slideIndex > 0)
            {
                fallCheck.SetActive(true);
                fallCheck.transform.rotation = jumpCheck.transform.rotation;
            }

            // The extra middle object appears on the fourth landing.
            if (slideIndex == 4)
            {
                extraMiddle.SetActive(true);
            }

            // Every fifth landing raises the middle by 6 units, five steps of 1.2, so the orbit
            // centre keeps pace with the climb.
            if (slideIndex % 5 == 0)
            {
                middle.transform.position = new Vector3(0f, middle.transform.position.y + 6f, 0f);
            }

            score = score + 1;
            scoreText.text = score.ToString();
            endscoreText.text = score.ToString();
            if (score > highscore)
            {
                highscore = score;
                highscoreText.text = LanguageManager.Instance.GetTextValue("SmartLocalization.Best") + highscore.ToString();

                if (scale_highscore)
                {
                    if (highscore > 99)
                        highscoreText.fontSize = 90;
                    else
                        highscoreText.fontSize = 100;
                }
            }

            successplay();


            // The landed platform becomes active and the target moves to the next listed one;
            // CreateSlide running ahead keeps that next platform available.
            activeSlide = targetJumpSlide;
            targetJumpSlide = slides[slides.LastIndexOf(targetJumpSlide) + 1] as GameObject;
            jumpCheck.transform.rotation = targetJumpSlide.transform.rotation;

            // correct slide and ball position
            ball.transform.localPosition = Vector3.zero;
            jumpHolder.SetActive(false);

            // After the third landing the camera target is 1.6 + 3 * 1.2 = 5.2.
            gameCamera.targetY = camStartY + (slideIndex * 1.2f);

            // Both checks rise one step with the ball.
            jumpCheck.transform.position = new Vector3(jumpCheck.transform.position.x, jumpCheck.transform.position.y + 1.2f, jumpCheck.transform.position.z);
            fallCheck.transform.position = new Vector3(fallCheck.transform.position.x, jumpCheck.transform.position.y, fallCheck.transform.position.z);

            int boosted = UnityEngine.Random.Range(0, boost_frecuency);

            if (boost < 0 && boosted == 0)
                boost = 3;

            CreateSlide();

            // The bottom platform is removed after the sixth landing; the check skips it once
            // already destroyed.
            if (bottomSlide && slideIndex > 5)
            {
                Destroy(bottomSlide);
            }
        }
    }


    /// <summary>
    /// Saves the tutorial results, then reloads the scene.
    /// </summary>
    private void howtoplayend()
    {
        PlayerPrefs.SetInt("firsthighscore", firsthighscore);
        PlayerPrefs.SetInt("howtoplayover", howtoplayover);
        Application.LoadLevel("MainSceneCOLORED");
    }

    /// <summary>
    /// Invoked 1.6 s after GameOver to allow Reload again.
    /// </summary>
    void realese_money_maker()
    {
        money_maker = false;
    }

    // GAME OVER!!!
    void GameOver() // game is over
    {


        // Invoked by name 0.6 s after a failure; it shows the result overlay and saves scores.
        GAMEOVERBG.SetActive(true);

        // The best-score animation plays only for a new best beating an earlier nonzero best.
        if (is_cheers > 0 && ex_highscore > 0)
        {
            myanimatorHIGHSCORE.SetTrigger("go");
        }

        myanimatorBG.SetTrigger("in"); // turning background to black
        scoreTxt.SetActive(false);



        // The video offer takes priority over the gem reward and blocks Reload for 1.6 s.
        if (is_videoad_active) // video ad award
        {
            PLAYICON.SetActive(false);
            PLAYICON2.SetActive(true);
            VIDEOAD.SetActive(true);
            money_maker = true;
            Invoke("realese_money_maker", 1.6f);
        }
        else if (gemscore >= gemunlockamount) // gem unlock award control
        {
            // With enough gems and something still locked, a reward icon shows; when both kinds
            // are locked, the parity of the load count picks ball or texture.
            if (reward1 || reward2)
            {
                PLAYICON.SetActive(false);
                PLAYICON2.SetActive(true);
                if (reward1 && reward2)
                {
                    if (video_ad_controller % 2 == 0)
                        REWARDICON1.SetActive(true);
                    else
                        REWARDICON2.SetActive(true);
                }
                else if (reward1)
                    REWARDICON1.SetActive(true); // only unlock ball
                else
                    REWARDICON2.SetActive(true); // only unlock texture
            }
        }

        //collapsing objects..--- moving them under a shade and down !
        // logo and share object at same position
        //hash and mover
        ht = new Hashtable();
        // Slides the result overlay to the screen's vertical centre over 0.25 s.
        ht.Add("id", "jumper");
        ht.Add("y", (Screen.height / 2));
        ht.Add("time", 0.25f);
        ht.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(GAMEOVERBG_OVERLAYS, ht);



        // The best is saved under the key of the current mode, matching the key Start reads.
        switch (mymode)
        {
            case GameMode.Classic:
                PlayerPrefs.SetInt("highscore", highscore);
                break;
            case GameMode.Climb:
                PlayerPrefs.SetInt("highscore2", highscore);
                break;
            case GameMode.Smash:
                PlayerPrefs.SetInt("highscore3", highscore);
                break;
            default:
                PlayerPrefs.SetInt("highscore", highscore);
                break;
        }


        PlayerPrefs.SetInt("gemscore", gemscore);

        // Interstitials are attempted on loads that are multiples of 6, a quarter second after
        // game over.
        if (video_ad_controller % ad_frecuency == 0)
            Invoke("loadadintersitial", 0.25f);


        // set the main side component -- balls and pattern position

        GAMEOVERBG_BALLS.transform.position = new Vector3(GAMEOVERBG_BALLS.transform.position.x, (Screen.height / 2), GAMEOVERBG_BALLS.transform.position.z);
        // Menu panels are placed at the centre now; LoadOverlays moves them back off screen.
        GAMEOVERBG_TEXTURES.transform.position = new Vector3(GAMEOVERBG_TEXTURES.transform.position.x, (Screen.height / 2), GAMEOVERBG_TEXTURES.transform.position.z);

        // The final score goes to this mode's leaderboard if the player is signed in.
        SendScore(score);


    }

    /// <summary>
    /// Shows the interstitial unless ads were removed or a rewarded video was just completed; in
    /// either case the completed-video flag is cleared.
    /// </summary>
    private void loadadintersitial()
    {
        if (!Utilities.bannerRemoved && !is_watched)
            HZInterstitialAd.Show();
        is_watched = false;
    }

    /// <summary>
    /// Restarts the star field at its idle speed.
    /// </summary>
    private void MoveStars()
    {
        stars.worldVelocity = new Vector3(3, 0, 0);
    }

    /// <summary>
    /// Saves all progress and reloads the scene, which is how a new run, mode, ball or texture
    /// takes effect; it returns at once while money_maker is set.
    /// </summary>
    public void Reload()
    {
        if (money_maker)
            return;
        // Start reads both on the next load: the mode to build and whether to show the tap hint.
        PlayerPrefs.SetInt("is_howtoplay", is_howtoplay);
        PlayerPrefs.SetInt("selected_mode", selected_mode);

        switch (mymode)
        {
            case GameMode.Classic:
                PlayerPrefs.SetInt("highscore", highscore);
                break;
            case GameMode.Climb:
                PlayerPrefs.SetInt("highscore2", highscore);
                break;
            case GameMode.Smash:
                PlayerPrefs.SetInt("highscore3", highscore);
                break;
            default:
                PlayerPrefs.SetInt("highscore", highscore);
                break;
        }


        PlayerPrefs.SetInt("characterid", characterid);
        PlayerPrefs.SetInt("textureid", textureid);
        PlayerPrefs.SetInt("gemscore", gemscore);
        PlayerPrefs.SetInt("prebgcolor", Singleton<ColorManager>.Instance.prebgcolor);
        PlayerPrefs.SetInt("preprebgcolor", Singleton<ColorManager>.Instance.preprebgcolor);
        PlayerPrefs.SetInt("lastcolor", Singleton<ColorManager>.Instance.lastcolor);

        // texture
        PlayerPrefs.SetInt("is_unlocked_texture1", is_unlocked_texture[1]);
        // Flags are written from memory, so anything marked unlocked in memory, including by the
        // unlock-all methods, is saved here.
        PlayerPrefs.SetInt("is_unlocked_texture2", is_unlocked_texture[2]);
        PlayerPrefs.SetInt("is_unlocked_texture3", is_unlocked_texture[3]);
        PlayerPrefs.SetInt("is_unlocked_texture4", is_unlocked_texture[4]);
        PlayerPrefs.SetInt("is_unlocked_texture5", is_unlocked_texture[5]);
        PlayerPrefs.SetInt("is_unlocked_texture6", is_unlocked_texture[6]);
        PlayerPrefs.SetInt("is_unlocked_texture7", is_unlocked_texture[7]);

        //unlock
        PlayerPrefs.SetInt("is_unlocked1", is_unlocked[1]);
        PlayerPrefs.SetInt("is_unlocked2", is_unlocked[2]);
        PlayerPrefs.SetInt("is_unlocked3", is_unlocked[3]);
        PlayerPrefs.SetInt("is_unlocked4", is_unlocked[4]);
        PlayerPrefs.SetInt("is_unlocked5", is_unlocked[5]);
        PlayerPrefs.SetInt("is_unlocked6", is_unlocked[6]);
        PlayerPrefs.SetInt("is_unlocked7", is_unlocked[7]);
        PlayerPrefs.SetInt("is_unlocked8", is_unlocked[8]);
        PlayerPrefs.SetInt("is_unlocked9", is_unlocked[9]);
        PlayerPrefs.SetInt("is_unlocked10", is_unlocked[10]);
        PlayerPrefs.SetInt("is_unlocked11", is_unlocked[11]);
        PlayerPrefs.SetInt("is_unlocked12", is_unlocked[12]);
        PlayerPrefs.SetInt("is_unlocked13", is_unlocked[13]);
        PlayerPrefs.SetInt("is_unlocked14", is_unlocked[14]);
        PlayerPrefs.SetInt("is_unlocked15", is_unlocked[15]);
        PlayerPrefs.SetInt("giftpoint", giftpoint);

        // Marks later loads as reloads, which shows the banner at once and skips the launch delay.
        is_launch = true;

        PlayerPrefs.Save();

        // The scene reload resets every non-static field, including score.
        Application.LoadLevel("MainSceneCOLORED");
    }


    // change menu state ball, texture, main
    public void LoadBalls()
    {
        // Opens the ball picker from the result screen and hides the banner.
        if (is_sound_off != 1)
            start.Play();
        GAMEOVERBG_OVERLAYS.SetActive(false);
        GAMEOVERBG_BALLS.SetActive(true);


        if (!Utilities.bannerRemoved)
            HZBannerAd.Hide();
    }

    /// <summary>
    /// Opens the texture picker from the result screen and hides the banner.
    /// </summary>
    public void LoadTextures()
    {
        if (is_sound_off != 1)
            start.Play();
        GAMEOVERBG_OVERLAYS.SetActive(false);
        GAMEOVERBG_TEXTURES.SetActive(true);


        if (!Utilities.bannerRemoved)
            HZBannerAd.Hide();
    }


    /// <summary>
    /// Back action for the menus: from the start screen it restores the start view, or reloads if
    /// something was unlocked; from the result screen it returns to the result overlay.
    /// </summary>
    public void LoadOverlays()
    {
        if (is_start_back == true)
        {
            // A reload makes Start build the scene with the new unlock.
            if (is_something_unlocked == true)
            {
                Reload();
            }
            else
            {
                // Restores the mode button that the mode menu moved to y 3000: 574 in Classic, 388
                // in Climb.
                if (mymode == GameMode.Classic)
                {
                    RectTransform gpport = GAMEMODES.GetComponent<RectTransform>();
                    gpport.localPosition = new Vector3(gpport.localPosition.x, 574f, gpport.localPosition.z);
                }

                if (mymode == GameMode.Climb)
                {
                    RectTransform gpport = GAMEMODES.GetComponent<RectTransform>();
                    gpport.localPosition = new Vector3(gpport.localPosition.x, 388f, gpport.localPosition.z);

                }

                if (is_sound_off != 1)
                    start.Play();
                is_start_back = false;
                myanimatorBG.SetTrigger("out"); // turn white
                GAMEOVERBG.SetActive(false);
                GAMEOVERBG_OVERLAYS.SetActive(true);
                GAMEOVERBG_BALLS.SetActive(false);
                GAMEOVERBG_TEXTURES.SetActive(false);
                GAMEOVERBG_MODES.SetActive(false);

                // Panels return to 1.5 screen heights, above the screen, so the next iTween slides
                // them down to the centre.
                GAMEOVERBG_BALLS.transform.position = new Vector3(GAMEOVERBG_BALLS.transform.position.x, Screen.height + (Screen.height / 2), GAMEOVERBG_BALLS.transform.position.z);
                GAMEOVERBG_TEXTURES.transform.position = new Vector3(GAMEOVERBG_TEXTURES.transform.position.x, Screen.height + (Screen.height / 2), GAMEOVERBG_TEXTURES.transform.position.z);
                GAMEOVERBG_MODES.transform.position = new Vector3(GAMEOVERBG_MODES.transform.position.x, Screen.height + (Screen.height / 2), GAMEOVERBG_MODES.transform.position.z);

                if (!Utilities.bannerRemoved)
                    HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = HZBannerShowOptions.POSITION_BOTTOM });

            }
        }
        else
        {
            // From the result screen only the overlay returns; the background stays dark.
            if (is_sound_off != 1)
                start.Play();
            GAMEOVERBG_OVERLAYS.SetActive(true);
            GAMEOVERBG_BALLS.SetActive(false);
            GAMEOVERBG_TEXTURES.SetActive(false);
            GAMEOVERBG_MODES.SetActive(false);

            if (!Utilities.bannerRemoved)
                HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = HZBannerShowOptions.POSITION_BOTTOM });
        }
    }


    // brute strategy
    public void shutbg()
    {
        // Returns every menu panel to its default state and hides the dark background.
        GAMEOVERBG_OVERLAYS.SetActive(true);
        GAMEOVERBG_BALLS.SetActive(false);
        GAMEOVERBG_TEXTURES.SetActive(false);
        GAMEOVERBG.SetActive(false);
    }

    // to activate ball rotating after ball flipping in animation
    public void active_rotating()
    {
        // Starts orbiting and allows jumps; outside Climb it destroys the ball animator, leaving
        // the ball's transform to Update.
        Debug.Log("is ROTATING!!!");
        is_rotating = true;

        if (mymode != GameMode.Climb) // climb mode will be animated without intro
            Destroy(myanimatorBALL);
    }

    // spark and gift box
    public void giftbox()
    {
        // Uses the reward animator assigned when the video button was used, so it relies on that
        // path having run first.
        GIFT_SPARK.SetActive(true);
        myanimatorVIDEOADREWARD.SetTrigger("go");
        gemscoreText.text = gemscore.ToString();
        if (is_sound_off != 1)
            gemcollect.Play();
    }

    /// <summary>
    /// Restores the start screen after the gift box and lets taps through again.
    /// </summary>
    public void videoadreward_end()
    {
        LOGO.SetActive(true);
        GAMESTART_OVERLAYS.SetActive(true);
        ball.SetActive(true);
        GIFTBOX.SetActive(false);
        launch_delay = false;
    }

    /// <summary>
    /// Invoked by name 0.4 s after a rewarded video completes.
    /// </summary>
    private void giftopensound()
    {
        if (is_sound_off != 1)
            giftopen.Play();
    }

    /// <summary>
    /// Plays a rewarded video from the result screen when one is ready; Update's listener pays 20
    /// gems on completion.
    /// </summary>
    public void call_ad_gameover()
    {
        if (HZIncentivizedAd.IsAvailable())
        {

            in_video_ad2 = true;
            HZIncentivizedAd.Show();
        }
    }

    /// <summary>
    /// The current mode just closes the menu; another mode is stored and applied by reloading.
    /// </summary>
    public void select_classic_mode()
    {
        if (mymode == GameMode.Classic)
        {
            LoadOverlays();
        }
        else
        {
            selected_mode = 101;
            Reload();
        }
    }

    /// <summary>
    /// Same as the Classic selector, for Climb with code 102.
    /// </summary>
    public void select_climb_mode()
    {
        if (mymode == GameMode.Climb)
        {
            LoadOverlays();
        }
        else
        {
            selected_mode = 102;
            Reload();
        }
    }

    /// <summary>
    /// Same as the other selectors, storing code 103.
    /// </summary>
    public void select_smash_mode()
    {
        if (mymode == GameMode.Smash)
        {
            LoadOverlays();
        }
        else
        {
            selected_mode = 103;
            Reload();
        }
    }

    /// <summary>
    /// Runs each frame: ad listeners, tap handling, orbit and height tracking, then middle and
    /// collider placement.
    /// </summary>
    void Update()
    {
        // Keeps the 60 fps cap that the per-frame orbit depends on.
        if (Application.targetFrameRate != 60)
        {
            Application.targetFrameRate = 60;
        }
        // video ad reward
        if (in_video_ad2 == true)
        {
            // A fresh listener is registered every frame while the flag is set, replacing the
            // last; only a completed video pays 20 gems.
            HZIncentivizedAd.AdDisplayListener adListener = delegate (string adState, string adTag)
            {
                if (adState.Equals("incentivized_result_complete"))
                {
                    in_video_ad2 = false;

                    gemscore = gemscore + 20;
                    gemscoreText.text = gemscore.ToString();

                    PlayerPrefs.SetInt("gemscore", gemscore);

                    int_ad_controller = 1;
                    is_watched = true;
                    if (is_sound_off != 1)
                        gemcollect.Play();
                    GIFT_SPARK2.SetActive(true);
                }
            };

            HZIncentivizedAd.SetDisplayListener(adListener);

        }



        if (in_video_ad == true)
        {
            // Completion pays 20 gems, opens the gift box and keeps taps blocked until
            // videoadreward_end; a cancel removes the reward view and restores the start screen.
            HZIncentivizedAd.AdDisplayListener adListener = delegate (string adState, string adTag)
            {

                // 2 possibile states -- incentivized_result_complete - incentivized_result_user_canceled
                if (adState.Equals("incentivized_result_complete"))
                {
                    launch_delay = true;
                    in_video_ad = false;

                    gemscore = gemscore + 20;

                    PlayerPrefs.SetInt("gemscore", gemscore);

                    int_ad_controller = 1;
                    is_watched = true;
                    launch_delay = true;
                    myanimatorGIFTBOX.SetTrigger("go");
                    Invoke("giftopensound", 0.4f);

                }
                else if (adState.Equals("incentivized_result_user_canceled"))
                {
                    // No reward: the box goes and the start screen comes back.
                    in_video_ad = false;
                    VIDEOADREWARD.SetActive(false);
                    videoadreward_end();
                }

            };

            HZIncentivizedAd.SetDisplayListener(adListener);

        }
        // One tap is handled per mouse-down, and none while launch_delay is on.
        if (Input.GetMouseButtonDown(0) && launch_delay == false)
        {
            GameObject selObj = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            // UI selections act only on the start screen, before a run starts and outside game
            // over.
            if (selObj != null && !is_gameover && !is_game_start)
            {
                Debug.Log("Clicked on the UI");
                if (selObj.tag == "gamemode")
                {

                    is_select_gamemode = true;
                    RectTransform gportal = GAMEMODES.GetComponent<RectTransform>();

                    // The mode button moves off screen to y 3000 while the mode menu is open.
                    gportal.localPosition = new Vector3(gportal.localPosition.x, 3000f, gportal.localPosition.z);
                    if (is_sound_off != 1)
                        start.Play();

                    GAMEOVERBG_OVERLAYS.SetActive(false);
                    GAMEOVERBG_MODES.SetActive(true);
                    GAMEOVERBG.SetActive(true);
                    myanimatorBG.SetTrigger("in"); // turn black
                    is_start_back = true;

                    // Slides the mode panel to the screen centre over 0.25 s.
                    ht = new Hashtable();
                    ht.Add("id", "jumper");
                    ht.Add("y", (Screen.height / 2));
                    ht.Add("time", 0.25f);
                    ht.Add("easetype", iTween.EaseType.linear);
                    iTween.MoveTo(GAMEOVERBG_MODES, ht);

                    if (!Utilities.bannerRemoved)
                        HZBannerAd.Hide();

                }
                else if (selObj.tag == "VIDEOAD")
                {
                    //video ad
                    int randomgiftbox = UnityEngine.Random.Range(0, 3);
                    // A roll of 2 picks the third box, 1 the second, and 0 keeps the current box,
                    // which persists for the rest of the scene.
                    if (randomgiftbox == 2)
                        GIFTBOX = GIFTBOX3;
                    else if (randomgiftbox == 1)
                        GIFTBOX = GIFTBOX2;

                    // With no video ready nothing happens, and the video button stays visible.
                    if (HZIncentivizedAd.IsAvailable())
                    {
                        GIFTBOX.SetActive(true);
                        VIDEOADREWARD.SetActive(true);
                        myanimatorGIFTBOX = GIFTBOX.GetComponent<Animator>();
                        myanimatorVIDEOADREWARD = VIDEOADREWARD.GetComponent<Animator>();
                        LOGO.SetActive(false);
                        GAMESTART_OVERLAYS.SetActive(false);
                        ball.SetActive(false);
                        VIDEOAD.SetActive(false);
                        in_video_ad = true;
                        HZIncentivizedAd.Show();
                    }

                }
                else if (selObj.tag == "balls")
                {
                    //balls menu

                    if (is_sound_off != 1)
                        start.Play();

                    GAMEOVERBG_OVERLAYS.SetActive(false);
                    GAMEOVERBG_BALLS.SetActive(true);
                    GAMEOVERBG.SetActive(true);
                    myanimatorBG.SetTrigger("in"); // turn black
                    is_start_back = true;

                    ht = new Hashtable();
                    ht.Add("id", "jumper");
                    ht.Add("y", (Screen.height / 2));
                    ht.Add("time", 0.25f);
                    ht.Add("easetype", iTween.EaseType.linear);
                    iTween.MoveTo(GAMEOVERBG_BALLS, ht);

                    if (!Utilities.bannerRemoved)
                        HZBannerAd.Hide();

                }
                else if (selObj.tag == "pattern")
                {
                    //patterns menu
                    if (is_sound_off != 1)
                        start.Play();

                    GAMEOVERBG_OVERLAYS.SetActive(false);
                    GAMEOVERBG_TEXTURES.SetActive(true);
                    GAMEOVERBG.SetActive(true);
                    myanimatorBG.SetTrigger("in"); // turn black
                    is_start_back = true;

                    ht = new Hashtable();
                    ht.Add("id", "jumper");
                    ht.Add("y", (Screen.height / 2));
                    ht.Add("time", 0.25f);
                    ht.Add("easetype", iTween.EaseType.linear);
                    iTween.MoveTo(GAMEOVERBG_TEXTURES, ht);

                    if (!Utilities.bannerRemoved)
                        HZBannerAd.Hide();

                }
                else if (selObj.tag == "facebooklike")
                {
                    rateme();

                }
                else if (selObj.tag == "purchase")
                {
                    //purchase
                    if (is_sound_off != 1)
                        start.Play();

                    if (!Utilities.bannerRemoved)
                        mypurchaser.BuyNonConsumable();
                    else
                        Utilities.ShowAlert(LanguageManager.Instance.GetTextValue("SmartLocalization.PurchasedTitle"), LanguageManager.Instance.GetTextValue("SmartLocalization.PurchasedBody"));

                }
                else if (selObj.tag == "gift")
                {
                    //gift
                    GIFT.SetActive(false);
                    // Collecting the gift adds its value at once and saves the gem total.
                    GIFT_SPARK.SetActive(true);
                    gemscore = gemscore + giftpoint;
                    if (is_sound_off != 1)
                        gemcollect.Play();

                    gemscoreText.text = gemscore.ToString();

                    PlayerPrefs.SetInt("gemscore", gemscore);

                }
                else if (selObj.tag == "soundon")
                {
                    // The sound choice is saved immediately so Start restores it on the next load.
                    is_sound_off = 1;
                    PlayerPrefs.SetInt("is_sound_off", 1);
                    PlayerPrefs.Save();

                    SOUNDON.SetActive(false);
                    SOUNDOFF.SetActive(true);

                }
                else if (selObj.tag == "soundoff")
                {
                    is_sound_off = 0;
                    PlayerPrefs.SetInt("is_sound_off", 0);
                    PlayerPrefs.Save();

                    SOUNDOFF.SetActive(false);
                    SOUNDON.SetActive(true);
                    start.Play();

                }
            }
            else
            {
                //first touch
                if (is_game_start == false && is_start_back == false)
                {
                    // The first touch outside the UI clears the start screen and starts the run.
                    GIFT.SetActive(false);
                    VIDEOAD.SetActive(false);
                    TAPTOPLAY.SetActive(false);
                    myanimatorLOGO.SetTrigger("go");
                    myanimatorSTARTER.SetTrigger("go");

                    // Climb has no ball animator after Start, so rotation begins immediately.
                    if (myanimatorBALL)
                        myanimatorBALL.SetTrigger("ballgo");
                    else
                        active_rotating();


                    if (mymode == GameMode.Climb)
                        myanimatorBGCLIMB.SetTrigger("go");


                    is_starter_active = false;
                    is_game_start = true;
                    if (is_sound_off != 1)
                        start.Play();
                    // Sets the star field moving for the run.
                    stars.worldVelocity = new Vector3(10, 0, 0);
                    scoreTxt.SetActive(true);

                }
                else if (isJumping == false && is_gameover == false && is_rotating)
                {
                    //////JUMP CONTROL///////

                    isJumping = true;
                    // Climb jumps harder (7 against 5) and raises the camera target to the next
                    // step as the jump starts.
                    if (mymode == GameMode.Climb)
                    {
                        gameCamera.targetY = camStartY + ((slideIndex + 1) * 1.2f);
                        ballRb.AddForce(0, 7, 0, ForceMode.Impulse);
                    }

                    else
                        ballRb.AddForce(0, 5, 0, ForceMode.Impulse);

                }
            }

        }


        //middle rotation
        if (is_game_start && is_gameover == false && is_rotating)
        {


            // Difficulty rises as rotationSpeed falls each frame: Classic goes from 95 to 85 in
            // about 6,667 frames (about 111 s at 60 fps), Climb from 128 to 112 in 8,000 frames
            // (about 133 s).
            if (mymode != GameMode.Climb) // DIFFICULTY AUGMENTATION
            {
                if(rotationSpeed > 85f)
                    rotationSpeed -= 0.0015f;
            }
            else
            {
                if(rotationSpeed > 112f)
                    rotationSpeed -= 0.002f;
            }

            // Ball spin grows 0.04 per frame, reaching 1200 after 5,000 frames.
            if (ballrotationspeed < 1200)
            {
                ballrotationspeed = ballrotationspeed + 0.04f; // ball partial rotate speed increment
            }

            ball.transform.Rotate(ballrotationspeed * Time.deltaTime, 0f, 0f);

            // Degrees per frame, floored to two decimals: 360 / 95 = 3.789 becomes 3.78.
            float partialRotationDegreeY = 360f / rotationSpeed;
            partialRotationDegreeY = Mathf.Floor(partialRotationDegreeY * 100f) / 100f;

            // At 85 or below the step is fixed at 4.25 instead of the floored 4.23.
            if (rotationSpeed <= 85) // max speed locking
                partialRotationDegreeY = 4.25f;

            float ballContainerTargetY;

            // set here flying state for climb mode
            if (mymode == GameMode.Climb)
            {
                // Climb keeps the container at 0.1 + 1.2 * slideIndex.
                ballContainerTargetY = jumpSlideStartY + 0.6f + (slideIndex * 1.2f);
            }
            else
            {
                // Classic descends 2 units, one piece, per full orbit: after 1.5 turns the target
                // is 2.16 - 3 = -0.84.
                ballContainerTargetY = 2.16f - ((gameCamera.totalRotation / 360f) * 2f);
            }

            // The camera updates before the container moves this frame.
            gameCamera.ManualUpdate();

            // RotateAround moves the container around the middle; the next line then overrides its
            // height.
            BallContainer.transform.RotateAround(middle.transform.position, Vector3.down, partialRotationDegreeY);

            // we keep ball container
            BallContainer.transform.position = new Vector3(BallContainer.transform.position.x, ballContainerTargetY, BallContainer.transform.position.z);

            if (mymode == GameMode.Climb)
            {

                // While jumping and not frozen, the visible ball follows the fake ball scaled by
                // 2.5: a fake height of 0.6 puts the ball at 1.0.
                if (isJumping)
                {
                    if (!isJumpingFrozen)
                    {
                        ball.transform.localPosition = new Vector3(ball.transform.localPosition.x, ((fakeball.transform.localPosition.y - 0.2f) * 2.5f), ball.transform.localPosition.z);
                    }
                }
                else if (!is_gameover)
                {
                    // Outside a jump the ball stays at the container's level.
                    ball.transform.localPosition = new Vector3(ball.transform.localPosition.x, 0, ball.transform.localPosition.z);
                }
            }
            else
            {
                // Classic always maps the fake ball's height onto the visible ball.
                ball.transform.localPosition = new Vector3(ball.transform.localPosition.x, ((fakeball.transform.localPosition.y - 0.2f) * 2.5f), ball.transform.localPosition.z);

                // Slide change
                int oldIndex = slideIndex;
                // Each 2 units of descent adds one to the index, and the cast truncates toward
                // zero. For example, if the container's Y scale were 0.3, y 2.16 gives -0.005, so
                // 0, and y -0.2 gives 1.175, so 1.
                slideIndex = (int)((BallContainer.transform.position.y - 2f - (BallContainer.transform.localScale.y / 2f)) / -2f);
                // SlideChange runs once per frame that the index grows, even if it grew by more
                // than one.
                if (slideIndex > oldIndex)
                {
                    SlideChange();
                }
            }
        }
        else
        {
            // Before a run starts and after game over the camera still updates.
            gameCamera.ManualUpdate();
        }



        // middle adjustment
        if (slideIndex < 2)
        {
            // For the first two pieces the middle stays at a fixed height per mode; outCollider
            // always sits 1 unit above the middle.
            if (mymode == GameMode.Climb)
            {
                middle.transform.position = new Vector3(0f, 7.55f, 0f);
            }
            else
            {
                middle.transform.position = new Vector3(0f, 2.5f, 0f);
            }

            outCollider.transform.position = new Vector3(0f, middle.transform.position.y + 1f, 0f);
        }
        else if (mymode != GameMode.Climb)
        {
            // Later, Classic keeps the middle 6.5 units above the active piece.
            middle.transform.position = new Vector3(0, activeSlide.transform.position.y + 6.5f, 0);
            outCollider.transform.position = new Vector3(0f, middle.transform.position.y + 1f, 0f);
        }

        if (is_gameover)
        {
            if (mymode == GameMode.Climb)
            {

                // After a Climb fall the container keeps orbiting at the current speed while the
                // ball drops.
                if (ball.GetComponent<Rigidbody>().useGravity)
                    BallContainer.transform.RotateAround(middle.transform.position, Vector3.down, 360f / rotationSpeed);
            }
        }
    }


    // highlight and save the last selected texture
    public void selecttexture0()
    {

        // Each texture selector moves the check marker, then reloads so Start applies the texture
        // through ColorManager.
        texturechecklockers[textureid].SetActive(false);
        textureid = 0;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }

    public void selecttexture1()
    {

        texturechecklockers[textureid].SetActive(false);
        textureid = 1;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }

    public void selecttexture2()
    {

        texturechecklockers[textureid].SetActive(false);
        textureid = 2;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }

    public void selecttexture3()
    {

        texturechecklockers[textureid].SetActive(false);
        textureid = 3;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }

    public void selecttexture4()
    {

        texturechecklockers[textureid].SetActive(false);
        textureid = 4;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }

    public void selecttexture5()
    {

        texturechecklockers[textureid].SetActive(false);
        textureid = 5;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }
    public void selecttexture6()
    {

        texturechecklockers[textureid].SetActive(false);
        textureid = 6;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }

    public void selecttexture7()
    {

        texturechecklockers[textureid].SetActive(false);
        textureid = 7;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }


    // for mobile app highlight change and save.
    public void selectball0()
    {

        // Each ball selector moves the check marker, then reloads so Start activates the chosen
        // ball.
        checklockers[characterid].SetActive(false);
        characterid = 0;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball1()
    {

        checklockers[characterid].SetActive(false);
        characterid = 1;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball2()
    {

        checklockers[characterid].SetActive(false);
        characterid = 2;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball3()
    {

        checklockers[characterid].SetActive(false);
        characterid = 3;
        checklockers[characterid].SetActive(true);
        Reload();
    }
    public void selectball4()
    {

        checklockers[characterid].SetActive(false);
        characterid = 4;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball5()
    {

        checklockers[characterid].SetActive(false);
        characterid = 5;
        checklockers[characterid].SetActive(true);
        Reload();
    }
    public void selectball6()
    {

        checklockers[characterid].SetActive(false);
        characterid = 6;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball7()
    {

        checklockers[characterid].SetActive(false);
        characterid = 7;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball8()
    {

        checklockers[characterid].SetActive(false);
        characterid = 8;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball9()
    {

        checklockers[characterid].SetActive(false);
        characterid = 9;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball10()
    {

        checklockers[characterid].SetActive(false);
        characterid = 10;
        checklockers[characterid].SetActive(true);
        Reload();
    }
    public void selectball11()
    {

        checklockers[characterid].SetActive(false);
        characterid = 11;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball12()
    {

        checklockers[characterid].SetActive(false);
        characterid = 12;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball13()
    {

        checklockers[characterid].SetActive(false);
        characterid = 13;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball14()
    {

        checklockers[characterid].SetActive(false);
        characterid = 14;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball15()
    {

        checklockers[characterid].SetActive(false);
        characterid = 15;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    // texture unlock
    public void unlocktexture1()
    {
        // Button wrappers that pass a fixed texture slot to unlocktexture.
        unlocktexture(1);
    }

    public void unlocktexture2()
    {
        unlocktexture(2);
    }

    public void unlocktexture3()
    {
        unlocktexture(3);
    }

    public void unlocktexture4()
    {
        unlocktexture(4);
    }

    public void unlocktexture5()
    {
        unlocktexture(5);
    }

    public void unlocktexture6()
    {
        unlocktexture(6);
    }
    public void unlocktexture7()
    {
        unlocktexture(7);
    }

    //ball unlock
    public void unlockball1()
    {
        // Button wrappers that pass a fixed ball slot to unlockball.
        unlockball(1);
    }

    public void unlockball2()
    {
        unlockball(2);
    }

    public void unlockball3()
    {
        unlockball(3);
    }

    public void unlockball4()
    {
        unlockball(4);
    }

    public void unlockball5()
    {
        unlockball(5);
    }

    public void unlockball6()
    {
        unlockball(6);
    }
    public void unlockball7()
    {
        unlockball(7);
    }

    public void unlockball8()
    {
        unlockball(8);
    }

    public void unlockball9()
    {
        unlockball(9);
    }

    public void unlockball10()
    {
        unlockball(10);
    }
    public void unlockball11()
    {
        unlockball(11);
    }
    public void unlockball12()
    {
        unlockball(12);
    }

    public void unlockball13()
    {
        unlockball(13);
    }

    public void unlockball14()
    {
        unlockball(14);
    }

    public void unlockball15()
    {
        unlockball(15);
    }

    /// <summary>
    /// Waits the given delay, then unlocks the ball in memory, selects it and hides its locker; its
    /// saved key was already written by unlockball.
    /// </summary>
    IEnumerator socialunlock(int ballindex, float delaytime) // unlocking something
    {
        yield return new WaitForSeconds(delaytime);
        is_unlocked[ballindex] = 1;
        checklockers[characterid].SetActive(false);
        characterid = ballindex;

        lockers[ballindex].SetActive(false); //ALWAYS TURN OFF
        checklockers[characterid].SetActive(true);
        if (is_sound_off != 1)
            start.Play();
        is_something_unlocked = true;
    }

    /// <summary>
    /// Slots 1 and 2 unlock for free by opening a social page; any other slot costs gemunlockamount
    /// gems and otherwise only plays the error sound.
    /// </summary>
    public void unlockball(int ballindex) // ball unlock
    {
        if (ballindex == 1)
        {
            //share unlock
            PlayerPrefs.SetInt("is_unlocked1", 1);
            PlayerPrefs.Save();
            likefacebook();
            StartCoroutine(socialunlock(ballindex, 0.5f));


        }
        else if (ballindex == 2)
        {
            // tweetunlock
            PlayerPrefs.SetInt("is_unlocked2", 1);
            PlayerPrefs.Save();
            liketwitter();
            StartCoroutine(socialunlock(ballindex, 0.5f));

        }
        else if (gemscore >= gemunlockamount) // gem cost unlock
        {
            //try unlocked
            is_unlocked[ballindex] = 1;
            // All fifteen saved flags are rewritten from memory, not only the new one.
            PlayerPrefs.SetInt("is_unlocked1", is_unlocked[1]);
            PlayerPrefs.SetInt("is_unlocked2", is_unlocked[2]);
            PlayerPrefs.SetInt("is_unlocked3", is_unlocked[3]);
            PlayerPrefs.SetInt("is_unlocked4", is_unlocked[4]);
            PlayerPrefs.SetInt("is_unlocked5", is_unlocked[5]);
            PlayerPrefs.SetInt("is_unlocked6", is_unlocked[6]);
            PlayerPrefs.SetInt("is_unlocked7", is_unlocked[7]);
            PlayerPrefs.SetInt("is_unlocked8", is_unlocked[8]);
            PlayerPrefs.SetInt("is_unlocked9", is_unlocked[9]);
            PlayerPrefs.SetInt("is_unlocked10", is_unlocked[10]);
            PlayerPrefs.SetInt("is_unlocked11", is_unlocked[11]);
            PlayerPrefs.SetInt("is_unlocked12", is_unlocked[12]);
            PlayerPrefs.SetInt("is_unlocked13", is_unlocked[13]);
            PlayerPrefs.SetInt("is_unlocked14", is_unlocked[14]);
            PlayerPrefs.SetInt("is_unlocked15", is_unlocked[15]);

            checklockers[characterid].SetActive(false);
            characterid = ballindex;

            lockers[ballindex].SetActive(false); //ALWAYS TURN OFF
            checklockers[characterid].SetActive(true);

            // For example, 250 gems become 50 after one unlock.
            gemscore = gemscore - gemunlockamount;
            PlayerPrefs.SetInt("gemscore", gemscore);
            gemscoreText.text = gemscore.ToString();

            if (is_sound_off != 1)
                start.Play();
            is_something_unlocked = true;

        }
        else
        { // not able to unlock error
            if (is_sound_off != 1)
                errorsound.Play();
        }


    }

    /// <summary>
    /// Costs gemunlockamount gems; on success it saves every texture flag, selects the new texture
    /// and hides its locker, otherwise it plays the error sound.
    /// </summary>
    public void unlocktexture(int textureindex)
    {
        if (gemscore >= gemunlockamount) // gem cost unlock
        {
            //try unlocked
            is_unlocked_texture[textureindex] = 1;
            PlayerPrefs.SetInt("is_unlocked_texture1", is_unlocked_texture[1]);
            PlayerPrefs.SetInt("is_unlocked_texture2", is_unlocked_texture[2]);
            PlayerPrefs.SetInt("is_unlocked_texture3", is_unlocked_texture[3]);
            PlayerPrefs.SetInt("is_unlocked_texture4", is_unlocked_texture[4]);
            PlayerPrefs.SetInt("is_unlocked_texture5", is_unlocked_texture[5]);
            PlayerPrefs.SetInt("is_unlocked_texture6", is_unlocked_texture[6]);
            PlayerPrefs.SetInt("is_unlocked_texture7", is_unlocked_texture[7]);

            texturechecklockers[textureid].SetActive(false);
            textureid = textureindex;

            texturelockers[textureindex].SetActive(false); //ALWAYS TURN OFF
            texturechecklockers[textureid].SetActive(true);

            gemscore = gemscore - gemunlockamount;
            gemscoreText.text = gemscore.ToString();
            PlayerPrefs.SetInt("gemscore", gemscore);

            if (is_sound_off != 1)
                start.Play();
            is_something_unlocked = true;

        }
        else
        { // not able to unlock error
            if (is_sound_off != 1)
                errorsound.Play();
        }


    }

    /// <summary>
    /// Marks slots 0..7 unlocked in memory only; the next Reload writes slots 1..7 to PlayerPrefs.
    /// </summary>
    public void unlockalltextures()  //real unlock, but save is not save.
    {
        for (int i = 0; i < 8; i++)
        {
            is_unlocked_texture[i] = 1;


            texturelockers[i].SetActive(false); //ALWAYS TURN OFF

        }
        if (is_sound_off != 1)
            start.Play();
    }

    /// <summary>
    /// Marks slots 0..15 unlocked in memory only; the next Reload writes slots 1..15 to
    /// PlayerPrefs.
    /// </summary>
    public void unlockallballs() //real unlock, but save is not save.
    {
        for (int i = 0; i < 16; i++)
        {
            is_unlocked[i] = 1;


            lockers[i].SetActive(false); //ALWAYS TURN OFF

        }
        if (is_sound_off != 1)
            start.Play();
    }

    /// <summary>
    /// Shares a screenshot with the score of the current run.
    /// </summary>
    public void share() // sharing
    {
        Debug.Log("share!!!!");
        if (is_sound_off != 1)
            start.Play();
        myshare.ShareScreenshotWithScore(score);
    }

    // for like facebook and t
    public static string kFBAppLink = "fb://page/YOUR_FACEBOOK_PAGE_ID";
    public static string kFBIOSAppLink = "fb://profile/YOUR_FACEBOOK_PAGE_ID";
    public static string kFBPageLink = "http://www.facebook.com/examplestudio";

    public static string kTWPageLink = "http://www.twitter.com/examplestudio";
    public static string kTWAppLink = "twitter://user?screen_name=examplestudio";

    /// <summary>
    /// Opens the social page in its app when the package check reports it installed, otherwise the
    /// web page.
    /// </summary>
    public void likefacebook() // opens facebook
    {
        if (IsApplication.Installed("com.facebook.katana"))
        {
            Application.OpenURL(kFBAppLink);
        }
        else
        {
            Application.OpenURL(kFBPageLink);
        }
    }

    /// <summary>
    /// Same pattern as likefacebook for the second social page.
    /// </summary>
    public void liketwitter() // opens twitter
    {
        if (IsApplication.Installed("com.twitter.android"))
        {
            Application.OpenURL(kTWAppLink);
        }
        else
        {
            Application.OpenURL(kTWPageLink);
        }
    }

    /// <summary>
    /// Opens the game's store page.
    /// </summary>
    public void rateme() // opens the app on the android store
    {
        if (is_sound_off != 1)
            start.Play();
        Application.OpenURL("market://details?id=com.example.spiral");
    }
    public static void AuthenticateToGameCenter()
    {
    }
    /// <summary>
    /// Opens the current mode's leaderboard only when signed in; otherwise it does nothing.
    /// </summary>
    public void ShowLeaderBoard() // with game center opens
    {
        Debug.Log("ShowLeaderBoard");
        if (is_sound_off != 1)
            start.Play();

        // show leader board UI
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoardID);
        }
    }
    /// <summary>
    /// Reports to the current mode's leaderboard only when signed in; the result is only logged.
    /// </summary>
    public void SendScore(int score)
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            Social.ReportScore(score, leaderBoardID, success =>
            {
                Debug.Log(success ? "Reported score successfully" : "Failed to report score");
            });
        }
    }

    /// <summary>
    /// Asks the purchaser component to restore earlier purchases.
    /// </summary>
    public void restore_IAP()
    {
        if (is_sound_off != 1)
            start.Play();
        mypurchaser.RestorePurchases();
    }
}
