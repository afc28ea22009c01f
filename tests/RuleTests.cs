/*
 * xUnit tests of game rules. Each may set saved PlayerPrefs first, then starts the game through
 * the inherited Play helpers, drives it with command strings and checks game state, the palette
 * cycle, hex parsing, camera turn counting or the reported output.
 */
using System;
using PrideVex;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    [Theory]
    [InlineData(103)]
    [InlineData(55)]
    public void SmashAndUnknownSavedModesStartInClassic(int saved)
    {
        PlayerPrefs.SetInt("selected_mode", saved);
        PlayerPrefs.SetInt("highscore", 9);
        PlayerPrefs.SetInt("highscore2", 4);
        Start();
        Assert.Equal(GameMode.Classic, C.mymode);
        Assert.Equal(9, C.highscore);
        Assert.False(C.climbMode.activeSelf);
    }

    [Fact]
    public void GiftsComeOnLoadsTwoSixAndEveryEighteenthAndShrinkToTen()
    {
        PlayerPrefs.SetInt("giftpoint", 30);
        Start();
        var given = new System.Collections.Generic.List<string>();
        // The gift is checked before each Reload, so the first check sees the screen Start gave as
        // load 1. With 30 gift points it is expected on loads 2, 6, 18 and 36, showing 20 the
        // first time and 10 after.
        for (int load = 1; load <= 36; load++)
        {
            if (C.GIFT.activeSelf) given.Add(load + ":" + C.giftText.text);
            Do("press Reload");
        }
        Assert.Equal(new[] { "2:20", "6:10", "18:10", "36:10" }, given);
    }

    [Fact]
    public void ThePaletteCycleVisitsEveryPalette()
    {
        Start();
        ColorManager colors = Singleton<ColorManager>.Instance;
        // Setting lastcolor to 0 fixes the starting point, and the two transitions then alternate;
        // the expected order visits each colorset from 0 to 5 once.
        colors.lastcolor = 0;
        var order = new System.Collections.Generic.List<int>();
        for (int i = 0; i < 6; i++)
        {
            if (i % 2 == 0) colors.ColorTransition(); else colors.ColorTransitionex();
            order.Add(colors.colorset);
        }
        Assert.Equal(new[] { 1, 5, 3, 4, 2, 0 }, order);
    }

    [Theory]
    [InlineData("FAFFCEFF")]
    [InlineData("#FAFFCEFF")]
    [InlineData("0xFAFFCEFF")]
    public void HexColoursReadWithOrWithoutAPrefix(string hex)
    {
        // FA, FF, CE and FF read as 250, 255, 206 and 255, with no prefix, with # and with 0x.
        Assert.Equal(new Color(250 / 255f, 1f, 206 / 255f, 1f), ColorManager.hexToColor(hex));
    }

    [Fact]
    public void TheCameraCountsAWrapAcross360TheShortWay()
    {
        Start();
        GameCamera camera = C.gameCamera;
        Transform ball = C.BallContainer.transform;
        // Places the ball on a unit circle at the from angle and then the to angle, updating the
        // camera after each, and returns the change from the second update alone. Going from 2 to
        // 358 and back both count 4 degrees, and 310 to 311 counts one, to one decimal place.
        float Turned(float from, float to)
        {
            float before = 0;
            foreach (float angle in new[] { from, to })
            {
                before = camera.totalRotation;
                ball.position = new Vector3(-MathF.Sin(angle * MathF.PI / 180), 2f, -MathF.Cos(angle * MathF.PI / 180));
                camera.ManualUpdate();
            }
            return camera.totalRotation - before;
        }
        Assert.Equal(4f, Turned(2, 358), 1);
        Assert.Equal(4f, Turned(358, 2), 1);
        Assert.Equal(1f, Turned(310, 311), 1);
    }

    [Fact]
    public void AClimbFallDropsTheBallThenExplodesIt()
    {
        PlayerPrefs.SetInt("selected_mode", 102);
        Start();
        Do("wait 2", "tap", "tap", "enter jumpSuccess", "hit jumpHolder", "hit planeslide");
        Do("enter jumpSlideFall");
        Assert.True(C.is_gameover);
        Assert.True(C.ball.GetComponent<Rigidbody>().useGravity);
        Assert.True(C.fallHit.activeSelf);
        Do("enter jumpSlideFallHit");
        Assert.False(C.ball.activeSelf);
        Assert.Contains("sound: over", Seen());
    }

    [Fact]
    public void AnInterstitialShowsOnTheSixthLoadUnlessAVideoWasWatched()
    {
        Start();
        LoadUntil(6);
        Do("wait 2", "tap", "press active_rotating", "hit debris", "wait 1");
        Assert.Contains("ads: interstitial shown", Seen());

        LoadUntil(11);
        // The rewarded video at load 11 is run to videoadreward_end, so the round at load 12 is
        // expected to show no interstitial and to clear is_watched.
        Do("tap VIDEOAD", "wait 0.1", "press videoadreward_end");
        LoadUntil(12);
        Seen();
        Do("tap", "press active_rotating", "hit debris", "wait 1");
        Assert.DoesNotContain("interstitial", Seen());
        Assert.False(Container.is_watched);
    }

    [Fact]
    public void AClosedVideoGivesNothingAndTheStartScreenComesBack()
    {
        Start();
        LoadUntil(5);
        // Closing the video early is expected to give no gems and bring back the start screen,
        // from which Roll still starts the ball.
        Do("tap VIDEOAD", "close");
        Assert.Contains("ads: rewarded video closed before its end", Seen());
        Container c = C;
        Assert.Equal(0, c.gemscore);
        Assert.False(c.in_video_ad);
        Assert.False(c.GIFTBOX.activeSelf);
        Assert.True(c.LOGO.activeSelf && c.GAMESTART_OVERLAYS.activeSelf);
        Roll();
        Assert.True(c.ball.activeSelf && c.is_rotating);
    }
}
