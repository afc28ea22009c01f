/*
 * Drives the main scene through Play's Start, Do, Roll and LoadUntil, then checks the C object's
 * fields and texts, the ColorManager singleton, PlayerPrefs and the event text from Seen. Tests
 * seed PlayerPrefs before Start to stand for a saved game. Where a value must have reached disk
 * rather than only memory, they reopen the prefs file. Menu tests first wait 2 s, the launch delay
 * shown in M2, before any tap counts. Static flags on Container and Utilities outlive a scene
 * load, so tests that need a fresh launch clear them by hand.
 */
using System.Globalization;
using System.Linq;
using PrideVex;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MainSceneTests : Play
{
    [Fact]
    public void M1_LaunchReadsTheSavedChoicesAndSignsIn()
    {
        // Mode 101 reads as Classic, and characterid 2 shows balls[2]. textureid 1 loads the
        // textures of pattern set 1, so textures[0] is named "pattern1-0".
        foreach (var (key, value) in new[] { ("selected_mode", 101), ("highscore", 7), ("highscore2", 3), ("gemscore", 12), ("characterid", 2), ("textureid", 1) })
            PlayerPrefs.SetInt(key, value);
        Start();
        Container c = C;
        Assert.Equal(GameMode.Classic, c.mymode);
        Assert.Equal("BEST 7", c.highscoreText.text);
        Assert.Equal("TAP TO PLAY", c.tapToPlay.text);
        Assert.Equal("12", c.gemscoreText.text);
        Assert.True(c.balls[2].activeSelf);
        Assert.Equal("pattern1-0", Singleton<ColorManager>.Instance.textures[0].name);
        // Three slides stand at launch, and sign-in, a promo ad request and the opening sound
        // happen without any input.
        Assert.Equal(3, Tagged("slide").Length);
        string seen = Seen();
        Assert.Contains("play games: signed in", seen);
        Assert.Contains("ads: promo requested", seen);
        Assert.Contains("sound: opening", seen);
    }

    /// <summary>
    /// A tap within the launch delay is ignored. One after 2 s hides the tap prompt, shows the
    /// score and starts the intro, but rotation waits for the active_rotating press.
    /// </summary>
    [Fact]
    public void M2_TheFirstTapAfterTheLaunchDelayStartsTheIntro()
    {
        Start();
        Do("tap");
        Assert.False(C.is_game_start);
        Do("wait 2", "tap");
        Container c = C;
        Assert.False(c.TAPTOPLAY.activeSelf);
        Assert.True(c.scoreTxt.activeSelf);
        string seen = Seen();
        Assert.Contains("animation: LOGO go", seen);
        Assert.Contains("animation: BallContainer ballgo", seen);
        Assert.Contains("sound: start", seen);
        Assert.False(c.is_rotating);
        Do("press active_rotating");
        Assert.True(c.is_rotating);
    }

    /// <summary>
    /// After 5 s of play the camera has turned 3 to 3.3 times and has fallen 2 units per turn from
    /// y = 4; at 3.1 turns it sits at 4 - 6.2 = -2.2.
    /// </summary>
    [Fact]
    public void M3_TheBallCirclesDownTheTowerAndSlidesFollow()
    {
        Start();
        Roll();
        Do("wait 5");
        Container c = C;
        float turns = c.gameCamera.totalRotation / 360;
        Assert.InRange(turns, 3f, 3.3f);
        Assert.Equal(4 - 2 * turns, c.gameCamera.transform.position.y, 2);
        // Six slides exist in all, passed or not, and the lowest sits at y = -10; the middle
        // object stays 6.5 above the last passed slide.
        Assert.Equal(3, c.slideIndex);
        GameObject[] slides = Tagged("slide").Concat(Tagged("slide_passed")).ToArray();
        Assert.Equal(6, slides.Length);
        Assert.Equal(-2f * 5, slides.Min(s => s.transform.position.y), 3);
        GameObject active = Tagged("slide_passed").Last();
        Assert.Equal(active.transform.position.y + 6.5f, c.middle.transform.position.y, 3);
    }

    /// <summary>
    /// A second tap while airborne leaves the first jump's upward speed of 5. Only after landing on
    /// a slide does a tap set a new speed, 10 here.
    /// </summary>
    [Fact]
    public void M4_AJumpWaitsForTheLanding()
    {
        Start();
        Roll();
        Rigidbody body = C.fakeball.GetComponent<Rigidbody>();
        Do("tap", "tap");
        Assert.Equal(5f, body.velocity.y);
        Do("hit slide", "tap");
        Assert.Equal(10f, body.velocity.y);
    }

    /// <summary>
    /// Passing an obstacle changes the score and best at once, but its note plays 0.2 s later. Five
    /// passes play note1 to note5, and by then the palette has moved on, with the old one kept as
    /// prelastcolor.
    /// </summary>
    [Fact]
    public void M5_APassedObstacleScoresAndPlaysTheNextNote()
    {
        Start();
        Roll();
        ColorManager colors = Singleton<ColorManager>.Instance;
        int palette = colors.lastcolor;
        Do("enter TRIGGER");
        Assert.Equal("1", C.scoreText.text);
        Assert.Equal("BEST 1", C.highscoreText.text);
        Assert.DoesNotContain("note1", Seen());
        Do("wait 0.2");
        Assert.Contains("sound: note1", Seen());
        for (int i = 0; i < 4; i++) Do("enter TRIGGER", "wait 0.2");
        Assert.Contains("sound: note5", Seen());
        Assert.NotEqual(palette, colors.lastcolor);
        Assert.Equal(palette, colors.prelastcolor);
    }

    /// <summary>
    /// The loop waits up to 20 s, one second at a time, for a gem to appear.
    /// </summary>
    [Fact]
    public void M6_AGemIsCollected()
    {
        Start();
        Roll();
        for (int i = 0; i < 20 && Tagged("Gem").Length == 0; i++) Do("wait 1");
        GameObject gem = Tagged("Gem")[0];
        // Entering the gem adds one to the count, plays its sound and destroys the gem.
        Do("enter Gem");
        Assert.Equal(1, C.gemscore);
        Assert.Equal("1", C.gemscoreText.text);
        Assert.Contains("sound: gem", Seen());
        Assert.False(gem);
    }

    /// <summary>
    /// Gems saved as 4 stay 4 after a run that collects none. After two passes and a crash the ball
    /// hides at once, but the game-over panel and the saved best of 2 come only after 0.6 s.
    /// </summary>
    [Fact]
    public void M7_ACrashEndsTheRunAndSavesIt()
    {
        PlayerPrefs.SetInt("gemscore", 4);
        Start();
        Roll();
        Do("enter TRIGGER", "enter TRIGGER", "hit debris");
        Assert.False(C.ball.activeSelf);
        Assert.Contains("sound: over", Seen());
        Assert.False(C.GAMEOVERBG.activeSelf);
        Do("wait 0.6");
        Assert.True(C.GAMEOVERBG.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("highscore"));
        Assert.Equal(4, PlayerPrefs.GetInt("gemscore"));
        Do("wait 0.3");
        // After 0.3 s more, the overlays sit at half the screen height, compared to one decimal,
        // and show the end score.
        Assert.Equal(Screen.height / 2, C.GAMEOVERBG_OVERLAYS.transform.position.y, 1);
        Assert.Contains("endscoreText 2", player.Show());
    }

    /// <summary>
    /// Reload keeps the best and skips both the tap prompt and the launch delay, so a single tap
    /// starts the game.
    /// </summary>
    [Fact]
    public void M8_ReloadBringsBackWhatWasSaved()
    {
        Start();
        Roll();
        Do("enter TRIGGER", "press Reload");
        Container c = C;
        Assert.Equal("BEST 1", c.highscoreText.text);
        Assert.False(c.TAPTOPLAY.activeSelf);
        Assert.False(c.launch_delay);
        Assert.Contains("ads: banner shown at the bottom", Seen());
        Do("tap");
        Assert.True(C.is_game_start);

        // Clearing the static launch flags and reopening the prefs file imitates a cold start. The
        // best still reads 1 from disk, and the launch delay is back.
        Container.is_launch = Container.isGooglePlayCalled = false;
        PlayerPrefs.Open(prefsFile);
        Start();
        Assert.Equal("BEST 1", C.highscoreText.text);
        Assert.True(C.launch_delay);
    }

    /// <summary>
    /// Choosing climb mode saves 102; the first tap starts rotation and the second jumps at speed
    /// 7.
    /// </summary>
    [Fact]
    public void M9_ClimbModeClimbsSlidesAndSavesItsOwnBest()
    {
        Start();
        Do("press select_climb_mode");
        Assert.Equal(GameMode.Climb, C.mymode);
        Assert.Equal(102, PlayerPrefs.GetInt("selected_mode"));
        Do("tap");
        Assert.True(C.is_rotating);
        Do("tap");
        Assert.Equal(7f, C.fakeball.GetComponent<Rigidbody>().velocity.y);
        // A successful jump onto a holder scores 1, moves to slide 1 and sets the camera target to
        // 1.6 + 1.2 = 2.8.
        Do("enter jumpSuccess", "hit jumpHolder");
        Assert.Equal("1", C.scoreText.text);
        Assert.Equal(1, C.slideIndex);
        Assert.Equal(1.6f + 1.2f, C.gameCamera.targetY, 3);
        // Hitting the bottom of a slide after a jump ends the run. The climb best goes to
        // highscore2, and the classic highscore stays 0.
        Do("hit planeslide", "tap", "hit jumpSlideBottom");
        Assert.True(C.is_gameover);
        Do("wait 0.6");
        Assert.Equal(1, PlayerPrefs.GetInt("highscore2"));
        Assert.Equal(0, PlayerPrefs.GetInt("highscore"));
    }

    /// <summary>
    /// Opening the mode menu puts GAMEMODES at local y 3000, and choosing a mode closes the menu
    /// and moves it to 574. Picking smash saves 103, yet mymode stays Classic.
    /// </summary>
    [Fact]
    public void M10_TheModeMenuSwitchesModes()
    {
        Start();
        Do("wait 2", "tap gamemode");
        Container c = C;
        Assert.True(c.GAMEOVERBG_MODES.activeSelf);
        Assert.Equal(3000f, c.GAMEMODES.transform.localPosition.y);
        Do("press select_classic_mode");
        Assert.False(c.GAMEOVERBG_MODES.activeSelf);
        Assert.Equal(574f, c.GAMEMODES.transform.localPosition.y);
        Do("press select_smash_mode");
        Assert.Equal(103, PlayerPrefs.GetInt("selected_mode"));
        Assert.Equal(GameMode.Classic, C.mymode);
    }

    /// <summary>
    /// With 399 gems, ball 1 is unlocked by opening a social page. Its locker hides only 0.5 s
    /// later, and is_unlocked1 is saved as 1. Ball 3 costs 200 gems, leaving 199.
    /// </summary>
    [Fact]
    public void M11_BallsAreUnlockedByLikesOrGems()
    {
        PlayerPrefs.SetInt("gemscore", 399);
        Start();
        Do("wait 2", "tap balls");
        Container c = C;
        Assert.True(c.GAMEOVERBG_BALLS.activeSelf);
        Do("press unlockball1");
        Assert.Contains("open url: http://www.facebook.com/examplestudio", Seen());
        Assert.True(c.lockers[1].activeSelf);
        Do("wait 0.5");
        Assert.False(c.lockers[1].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("is_unlocked1"));
        Do("press unlockball3");
        Assert.Equal(199, c.gemscore);
        Assert.False(c.lockers[3].activeSelf);
        // Ball 4 fails with the error sound at 199 gems, so it costs more than that, and nothing
        // is spent or unlocked.
        Do("press unlockball4");
        Assert.Contains("sound: error", Seen());
        Assert.True(c.lockers[4].activeSelf);
        Assert.Equal(199, c.gemscore);
        // Selecting an unlocked ball makes it the active ball and shows it.
        Do("press selectball3");
        Assert.Same(C.balls[3], C.ball);
        Assert.True(C.ball.activeSelf);
        Assert.Equal(0, C.is_unlocked[4]);
    }

    /// <summary>
    /// Pattern 2 costs all 200 gems, so pattern 3 then fails for lack of gems. Selecting pattern 2
    /// loads the textures of set 2 and puts the current colorset's texture on the cylinder.
    /// </summary>
    [Fact]
    public void M12_PatternsCostGemsAndDressTheTower()
    {
        PlayerPrefs.SetInt("gemscore", 200);
        Start();
        Do("wait 2", "tap pattern");
        Assert.True(C.GAMEOVERBG_TEXTURES.activeSelf);
        Do("press unlocktexture2");
        Assert.Equal(0, C.gemscore);
        Assert.False(C.texturelockers[2].activeSelf);
        Do("press unlocktexture3");
        Assert.Contains("sound: error", Seen());
        Do("press selecttexture2");
        ColorManager colors = Singleton<ColorManager>.Instance;
        Assert.Equal("pattern2-0", colors.textures[0].name);
        Assert.Same(colors.textures[colors.colorset], colors.cylinderMaterial.GetTexture("_MainTex"));
        Assert.Equal(1, C.is_unlocked_texture[2]);
    }

    /// <summary>
    /// LoadOverlays from a menu closes it and shows the start overlays with a banner. After a
    /// purchase, it also reloads the scene once, and is_unlocked[5] stays 1.
    /// </summary>
    [Fact]
    public void M13_BackRestoresTheStartScreenOrReloads()
    {
        PlayerPrefs.SetInt("gemscore", 200);
        Start();
        Do("wait 2", "tap balls", "press LoadOverlays");
        Container c = C;
        Assert.False(c.GAMEOVERBG_BALLS.activeSelf);
        Assert.False(c.GAMEOVERBG.activeSelf);
        Assert.True(c.GAMEOVERBG_OVERLAYS.activeSelf);
        Assert.Contains("ads: banner shown at the bottom", Seen());
        int loads = Engine.Loads;
        Do("tap balls", "press unlockball5", "press LoadOverlays");
        Assert.Equal(loads + 1, Engine.Loads);
        Assert.Equal(1, C.is_unlocked[5]);

        // After a crash, shutbg closes the game-over panel and returns to the overlays.
        Roll();
        Do("hit debris", "wait 0.6", "press shutbg");
        Assert.False(C.GAMEOVERBG.activeSelf);
        Assert.True(C.GAMEOVERBG_OVERLAYS.activeSelf);
    }

    /// <summary>
    /// No gift appears on the first load. One Reload brings up a gift worth 50, and tapping it adds
    /// 50 gems and saves them.
    /// </summary>
    [Fact]
    public void M14_TheSecondLoadGivesAGift()
    {
        Start();
        Assert.False(C.GIFT.activeSelf);
        Do("press Reload");
        Assert.True(C.GIFT.activeSelf);
        Assert.Equal("50", C.giftText.text);
        Do("tap gift");
        Assert.Equal(50, C.gemscore);
        Assert.Equal(50, PlayerPrefs.GetInt("gemscore"));
        Assert.False(C.GIFT.activeSelf);
    }

    /// <summary>
    /// LoadUntil(5) brings up the video offer. Watching the video hides the offer, and 0.1 s later
    /// it grants 20 gems, saves them and sets the static is_watched.
    /// </summary>
    [Fact]
    public void M15_RewardedVideosGiveGems()
    {
        Start();
        LoadUntil(5);
        Container c = C;
        Assert.True(c.VIDEOAD.activeSelf);
        Do("tap VIDEOAD");
        Assert.Contains("ads: rewarded video playing", Seen());
        Assert.False(c.VIDEOAD.activeSelf);
        Do("wait 0.1");
        Assert.Equal(20, c.gemscore);
        Assert.Equal(20, PlayerPrefs.GetInt("gemscore"));
        Assert.True(Container.is_watched);
        // Closing the reward shows the spark, and the launch delay is off.
        Do("press giftbox", "press videoadreward_end");
        Assert.True(c.GIFT_SPARK.activeSelf);
        Assert.Equal("20", c.gemscoreText.text);
        Assert.False(c.launch_delay);

        // A video watched from the game-over panel gives another 20 gems, for 40 in all.
        Do("tap", "press active_rotating", "hit debris", "wait 0.6", "press call_ad_gameover", "wait 0.1");
        Assert.Equal(40, c.gemscore);
        Assert.True(c.GIFT_SPARK2.activeSelf);
    }

    /// <summary>
    /// Turning sound off sets is_sound_off to 1 and shows SOUNDOFF, and later taps play nothing.
    /// </summary>
    [Fact]
    public void M16_SoundIsTurnedOffAndOnAgain()
    {
        Start();
        Do("wait 2", "tap soundon");
        Assert.Equal(1, C.is_sound_off);
        Assert.True(C.SOUNDOFF.activeSelf);
        // The result is dropped, so the next check looks only at what Seen gives after this call.
        Seen();
        Do("tap balls");
        Assert.DoesNotContain("sound:", Seen());
        // Turning sound back on plays the start sound at once and saves 0 to disk.
        Do("tap soundoff");
        Assert.Equal(0, C.is_sound_off);
        Assert.Contains("sound: start", Seen());
        PlayerPrefs.Open(prefsFile);
        Assert.Equal(0, PlayerPrefs.GetInt("is_sound_off"));
    }

    /// <summary>
    /// Restore before paying only starts a purchase and removes nothing. Once the product is marked
    /// paid, the purchase tap removes the banner.
    /// </summary>
    [Fact]
    public void M17_AdRemovalNeedsAPaidPurchase()
    {
        Start();
        Do("wait 2", "tap purchase", "press restore_IAP");
        Assert.Contains("store: purchase of removeads", Seen());
        Assert.False(Utilities.bannerRemoved);

        UnityPurchasing.MarkPaidForTest(Purchaser.kProductIDNonConsumable);
        Do("tap purchase");
        Assert.True(Utilities.bannerRemoved);
        Assert.Contains("ads: banner hidden", Seen());
        // With the static flag cleared by hand, a reload still shows neither banner nor promo. A
        // further purchase tap reports that it is already bought.
        Utilities.bannerRemoved = false;
        Do("press Reload");
        string seen = Seen();
        Assert.DoesNotContain("banner shown", seen);
        Assert.DoesNotContain("promo", seen);
        Do("tap purchase");
        Assert.Contains("alert: Already purchased", Seen());
    }

    /// <summary>
    /// One menu tap and two presses open the store page and two social pages.
    /// </summary>
    [Fact]
    public void M18_RateAndLikeOpenThePages()
    {
        Start();
        Do("wait 2", "tap facebooklike", "press likefacebook", "press liketwitter");
        string seen = Seen();
        Assert.Contains("open url: market://details?id=com.example.spiral", seen);
        Assert.Contains("open url: http://www.facebook.com/examplestudio", seen);
        Assert.Contains("open url: http://www.twitter.com/examplestudio", seen);
    }

    /// <summary>
    /// The share sheet receives a 1080x1920 screenshot and the current score of 1.
    /// </summary>
    [Fact]
    public void M19_ShareHandsTheScoreToTheShareSheet()
    {
        Start();
        Roll();
        Do("enter TRIGGER", "press share");
        Assert.Contains("share sheet: screenshot 1080x1920 with score 1", Seen());
    }

    /// <summary>
    /// The classic leaderboard shows the score of 2 reported after the crash.
    /// </summary>
    [Fact]
    public void M20_TheLeaderboardShowsTheReportedScore()
    {
        Start();
        Roll();
        Do("enter TRIGGER", "enter TRIGGER", "hit debris", "wait 0.6", "press ShowLeaderBoard");
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID_CLASSIC: you 2", Seen());
    }

    /// <summary>
    /// The UI culture is swapped before each Start and restored in finally, so other tests keep
    /// their own.
    /// </summary>
    [Fact]
    public void M21_TheSystemLanguagePicksTheTexts()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            PlayerPrefs.SetInt("highscore", 120);
            CultureInfo.CurrentUICulture = new CultureInfo("tr-TR");
            Start();
            // Turkish gives its own best label and turns off scale_highscore. Chinese gives its
            // tap label at font size 140 in Arial, and French shows the English best label.
            Assert.Equal("EN İYİ 120", C.highscoreText.text);
            Assert.False(C.scale_highscore);

            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
            Start();
            Assert.Equal("点击开始", C.tapToPlay.text);
            Assert.Equal(140, C.highscoreText.fontSize);
            Assert.Equal("Arial.ttf", C.highscoreText.font.name);

            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Start();
            Assert.Equal("BEST 120", C.highscoreText.text);
            Assert.False(C.scale_highscore);
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    /// <summary>
    /// With the last three palettes saved as 1, 2 and 3, the launch palette is none of them. With
    /// lastcolor set to 1, ColorTransition picks 5.
    /// </summary>
    [Fact]
    public void M22_PalettesAvoidTheLastThreeAndFadeToTheNext()
    {
        foreach (var (key, value) in new[] { ("prebgcolor", 1), ("preprebgcolor", 2), ("lastcolor", 3) })
            PlayerPrefs.SetInt(key, value);
        Start();
        ColorManager colors = Singleton<ColorManager>.Instance;
        Assert.DoesNotContain(colors.colorset, new[] { 1, 2, 3 });
        colors.lastcolor = 1;
        colors.ColorTransition();
        Assert.Equal(5, colors.colorset);
        Color target = ColorManager.hexToColor(colors.slidecolor[5]);
        // The slide colour fades rather than jumping: it is not there at once and is reached after
        // 1.3 s. Meanwhile the next texture waits in _Texture2 and becomes _MainTex 0.5 s later.
        Assert.NotEqual(target, colors.slideMaterial.GetColor("_FrontColor"));
        Do("wait 1.3");
        Assert.Equal(target, colors.slideMaterial.GetColor("_FrontColor"));
        Assert.Same(colors.textures[5], colors.cylinderMaterial.GetTexture("_Texture2"));
        Do("wait 0.5");
        Assert.Same(colors.textures[5], colors.cylinderMaterial.GetTexture("_MainTex"));
    }
}
