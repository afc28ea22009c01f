/*
 * Drives the game scene through Play's Start and Do commands ("wait", "tap", "floor", "press") and
 * checks the GAMEPLAY2 object's tower, its texts and flags, and the event text that Seen returns.
 * The tower's rows sit in cubes3d, with row 9 as the swinging slider. The helpers read and force
 * row colours, so a test can line up a run before the slider is dropped. Colours are numbered from
 * 1, as Other picks among 1 to 4, and each is kept in the row's CUBEVALUES, with its material
 * taken from materials at index colour minus 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : Play
{
    /// <summary>
    /// Looked up again on every use, so each test reads whatever GAMEPLAY2 the scene holds at that
    /// moment, including after a restart.
    /// </summary>
    static GAMEPLAY2 G => Object.FindObjectOfType<GAMEPLAY2>();

    static int ColourOf(int row) => G.cubes3d[row].GetComponent<CUBEVALUES>().cubecolor;

    /// <summary>Paints rows (the slider is row stack_size + 1) in one colour, as if they had come so.</summary>
    static void Paint(int colour, params int[] rows)
    {
        foreach (int row in rows)
        {
            // Sets the stored colour and the visible material together, so the scene's run check
            // and the rendered cube agree; colour 2, for example, takes materials[1].
            G.cubes3d[row].GetComponent<CUBEVALUES>().cubecolor = colour;
            G.cubes3d[row].GetComponent<Renderer>().material = G.materials[colour - 1];
        }
    }

    /// <summary>A colour for a row unlike the row below and the given colour, so no run reaches below it.</summary>
    static int Other(int row, int colour) => new[] { 1, 2, 3, 4 }.First(c => c != colour && c != ColourOf(row - 1));

    /// <summary>
    /// A saved best of 4 must show as "BEST 4" with a 0X score. No three neighbouring rows of the
    /// starting nine may share a colour. The slider appears only after the opening sound, then
    /// swings from x = 1 to x = -1 within 0.6 s and changes colour.
    /// </summary>
    [Fact]
    public void G1_ATowerWithoutThreeInARowAndASwingingSlider()
    {
        PlayerPrefs.SetInt("highscore", 4);
        Start(Scenes.Game);
        Assert.Equal("BEST 4", G.highscoreText.text);
        Assert.Equal("0X", G.scoreText.text);
        int[] tower = Enumerable.Range(0, 9).Select(ColourOf).ToArray();
        // For each row i from 2 to 8 it checks rows i, i-1 and i-2; colours 1,1,2 pass, while
        // 3,3,3 fail.
        Assert.All(Enumerable.Range(2, 7), i => Assert.False(tower[i] == tower[i - 1] && tower[i] == tower[i - 2]));
        Do("wait 0.3");
        Assert.Contains("sound: opening", Seen());
        // At 0.3 s no slider exists yet; by 1.2 s row 9 holds it.
        Assert.Null(G.cubes3d[9]);
        Do("wait 0.9");
        GameObject slider = G.cubes3d[9];
        int first = ColourOf(9);
        Do("wait 0.6");
        // Positions are compared to two decimals; 1.8 s and 2.4 s after the start, the slider sits
        // at the two ends of its swing.
        Assert.Equal(1f, slider.transform.position.x, 2);
        Do("wait 0.6");
        Assert.Equal(-1f, slider.transform.position.x, 2);
        Assert.NotEqual(first, ColourOf(9));
    }

    /// <summary>
    /// Rows 7 and 8 and the slider are painted colour 2, and row 6 another colour, so dropping the
    /// slider makes a run of exactly three.
    /// </summary>
    [Fact]
    public void G2_ADroppedCubeThatMakesThreeScores()
    {
        Start(Scenes.Game);
        Do("wait 1.2");
        Paint(Other(6, 2), 6);
        Paint(2, 7, 8, 9);
        // newcube_move is cleared before the tap, and the end of the test expects it true again
        // once scoring is over.
        G.newcube_move = false;
        Do("tap");
        // The tap hands the slider to physics by turning on its gravity.
        Assert.True(G.cubes3d[9].GetComponent<Rigidbody>().useGravity);
        Do("wait 0.7");
        Assert.False(G.finger);
        // 0.7 s after the tap the landing has been counted: finger is off, three rows match and
        // is_flick is on.
        Assert.Equal(3, G.color_number);
        Assert.True(G.is_flick);
        Do("wait 0.35");
        Assert.Contains("sound: match blue", Seen());
        // Another 0.35 s in, the match sound for colour 2 has played and row 7 shows the white
        // flash material.
        Assert.Equal("white", G.rend[7].material.name);
        Do("wait 0.5");
        // With no saved best, the first point also becomes the best; row 8 is scaled to 1.07,
        // checked to three decimals.
        Assert.Equal("1X", G.scoreText.text);
        Assert.Equal("+1", G.bonusText.text);
        Assert.Equal("BEST 1", G.highscoreText.text);
        Assert.Equal(1f + 0.07f, G.cubes3d[8].transform.localScale.x, 3);
        Assert.True(G.newcube_move);
    }

    /// <summary>
    /// A floor contact reported for row 0 leaves the game running. One for row 3 ends it at once
    /// with the game-over animations and sound, and the overlay panel shows 0.3 s later.
    /// </summary>
    [Fact]
    public void G3_ACubeAboveTheBottomRowOnTheFloorEndsTheGame()
    {
        Start(Scenes.Game);
        Do("floor 0");
        Assert.False(G.is_gameover);
        Do("floor 3");
        Assert.True(G.is_gameover);
        string seen = Seen();
        Assert.Contains("animation: GAMEOVERBG in", seen);
        Assert.Contains("animation: SCOREBOX in", seen);
        Assert.Contains("sound: over", seen);
        Do("wait 0.3");
        Assert.Contains("GAMEOVERBG_OVERLAYS", player.Show());
    }

    /// <summary>
    /// highscore is set only in memory, so reading 6 after reopening the prefs file shows that the
    /// restart wrote it to disk. A new tower then stands, with the saved best shown.
    /// </summary>
    [Fact]
    public void G4_RestartSavesTheBestAndStartsAgain()
    {
        Start(Scenes.Game);
        G.highscore = 6;
        GameObject oldCube = G.cubes3d[0];
        Do("press restart");
        PlayerPrefs.Open(prefsFile);
        Assert.Equal(6, PlayerPrefs.GetInt("highscore"));
        // The old bottom cube reports false, as a destroyed object does.
        Assert.False(oldCube);
        Assert.Equal("BEST 6", G.highscoreText.text);
        Assert.NotNull(G.cubes3d[8]);
    }

    /// <summary>
    /// Four rows of colour 3 above a row of another colour give color_number 4 and detected_top 9,
    /// the slider's row. Every row of the run flashes white, not only three of them.
    /// </summary>
    [Fact]
    public void RunOfFourIsFoundAndFlashedWhole()
    {
        Start(Scenes.Game);
        Do("wait 1.2");
        Paint(Other(5, 3), 5);
        Paint(3, 6, 7, 8, 9);
        Do("tap", "wait 0.7", "wait 0.35");
        Assert.Equal(4, G.color_number);
        Assert.Equal(9, G.detected_top);
        Assert.All(new[] { 6, 7, 8, 9 }, row => Assert.Equal("white", G.rend[row].material.name));
    }

    /// <summary>
    /// Row 8 is colour 2 and the slider is colour 3, with row 7 unlike 2, so no run forms. The
    /// score stays 0X and sliding restarts. stack_size reads 8, and row 8 now holds the slider's
    /// colour 3.
    /// </summary>
    [Fact]
    public void NoRunMeansTheNextSliderComes()
    {
        Start(Scenes.Game);
        Do("wait 1.2");
        Paint(Other(7, 2), 7);
        Paint(2, 8);
        Paint(3, 9);
        Do("tap", "wait 0.7");
        Assert.Equal("0X", G.scoreText.text);
        Assert.True(G.newcube_move);
        Assert.Equal(8, G.stack_size);
        Assert.Equal(3, ColourOf(8));
    }
}
