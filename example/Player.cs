/*
 * Turns text into play on a loaded scene. The constructor loads a scene and runs its first frame.
 * Do turns one command into a tap, a reflective method call, a contact, an ad close or a run of
 * frames, and Show reports what a player would see. Both look objects up afresh on each call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host and the player: loads a scene, turns typed commands into taps, button presses and
/// contacts, runs the frames, and tells what a player would see.
/// </summary>
public class Player
{
    const string Commands = "tap [TAG] | press METHOD [N] | hit TAG | enter TAG | floor ROW | close | wait SECONDS";

    public Player(string scene)
    {
        Scenes.Register();
        Engine.Load(scene);
        Engine.Frame();
    }

    static GameObject Tagged(string tag) => Engine.Objects.FirstOrDefault(go => go.tag == tag);

    /// <summary>
    /// Only height is tested: an object counts as shown while it and its parents are active and its
    /// y is below Screen.height, whatever its x.
    /// </summary>
    static bool OnScreen(GameObject go) => go && go.activeInHierarchy && go.transform.position.y < Screen.height;

    /// <summary>Carries out one command and runs its frames; a command that can't be carried out says so and changes nothing.</summary>
    public string Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return null;
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "tap":
                // A bare tap passes null to Engine.Tap; a tag that matches nothing is refused
                // before any tap.
                GameObject button = arg == null ? null : Tagged(arg);
                if (arg != null && !button) return "no button tagged " + arg;
                Engine.Tap(button);
                break;
            case "press":
                // The first MonoBehaviour whose type has a public instance method of that name is
                // the one called.
                MonoBehaviour script = arg == null ? null : Engine.Objects.SelectMany(go => go.GetComponents<MonoBehaviour>())
                    .FirstOrDefault(mb => mb.GetType().GetMethod(arg, BindingFlags.Public | BindingFlags.Instance) != null);
                if (!script) return "no script has a method " + arg;
                // An optional third word becomes one int argument; a word that is not a number
                // makes int.Parse throw.
                object[] values = words.Length > 2 ? new object[] { int.Parse(words[2]) } : new object[0];
                Engine.Call(script, arg, values);
                break;
            case "hit":
            case "enter":
                // Both verbs make the same contact; a ball out of play is reported before a
                // missing target.
                GameObject ball = UnityEngine.Object.FindObjectOfType<Container>()?.ball, target = arg == null ? null : Tagged(arg);
                if (!ball || !ball.activeInHierarchy) return "the ball is not in play";
                if (!target) return "nothing tagged " + arg;
                Engine.Touch(ball, target);
                break;
            case "floor":
                GAMEPLAY2 game = UnityEngine.Object.FindObjectOfType<GAMEPLAY2>();
                // The row must parse, fall inside cubes3d and hold a live cube, or the command is
                // refused.
                GameObject cube = game && int.TryParse(arg, out int row) && row >= 0 && row < game.cubes3d.Length ? game.cubes3d[row] : null;
                if (!cube) return "no cube in row " + arg;
                Engine.Touch(cube, game.floor);
                break;
            case "close":
                Heyzap.HZIncentivizedAd.Close();
                break;
            case "wait":
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return "wait takes seconds";
                // This loop runs one frame fewer than round(seconds / deltaTime), because the
                // closing frame below is the last one. With deltaTime 0.02, wait 1 runs 49 frames
                // here and 1 below. A wait under half a frame still runs that closing frame.
                for (int i = 1; i < Math.Round(seconds / Time.deltaTime); i++) Engine.Frame();
                break;
            default:
                return "commands: " + Commands;
        }
        int loads = Engine.Loads;
        Engine.Frame();
        // A scene loaded at the end of the frame starts its scripts on the next.
        if (Engine.Loads != loads) Engine.Frame();
        return null;
    }

    /// <summary>
    /// Alpha is left out, and each channel is scaled to 255 and rounded: Color(1, 0.5, 0) gives FF,
    /// 80 (127.5 rounds to the even 128) and 00.
    /// </summary>
    static string Hex(Color c) => string.Concat(new[] { c.r, c.g, c.b }.Select(v => ((int)Math.Round(v * 255)).ToString("X2")));

    /// <summary>The texts and panels on screen, in the main scene the track and its colours, and in GAME the tower's colours top down and the slider's.</summary>
    public string Show()
    {
        var lines = new List<string>
        {
            "texts: " + string.Join(" | ", Engine.Objects.Where(OnScreen).SelectMany(go => go.GetComponents<Text>())
               .Select(t => t.name + " " + t.text)),
            "shown: " + string.Join(", ", Scenes.Panels.Where(OnScreen).Select(p => p.name))
        };
        Container c = UnityEngine.Object.FindObjectOfType<Container>();
        // totalRotation / 360 gives turns, so 540 shows as 1.5; out wins over rolling when both
        // flags are set.
        if (c)
            lines.Add(string.Format(CultureInfo.InvariantCulture, "track: slide {0}, {1:0.0} turns, camera height {2:0.0}, ball {3}",
                c.slideIndex, c.gameCamera.totalRotation / 360, c.gameCamera.transform.position.y,
                c.is_gameover ? "out" : c.is_rotating ? "rolling" : "waiting"));
        ColorManager colors = UnityEngine.Object.FindObjectOfType<ColorManager>();
        if (colors)
            lines.Add("colours: sky " + Hex(colors.mycamera.backgroundColor) + ", slides " + Hex(colors.slideMaterial.GetColor("_FrontColor"))
                + ", tower " + colors.cylinderMaterial.GetTexture("_MainTex")?.name);
        GAMEPLAY2 game = UnityEngine.Object.FindObjectOfType<GAMEPLAY2>();
        if (game)
        {
            // The first stack_size + 1 slots are reversed to read top down, and empty or destroyed
            // slots are skipped.
            IEnumerable<GameObject> tower = game.cubes3d.Take(game.stack_size + 1).Reverse();
            lines.Add("tower: " + string.Join(" ", tower.Where(c => c).Select(c => c.GetComponent<Renderer>().material.name)));
            // The slot just past the tower holds the slider.
            GameObject slider = game.cubes3d[game.stack_size + 1];
            if (game.newcube_move && slider) lines.Add("slider: " + slider.GetComponent<Renderer>().material.name);
        }
        return string.Join(Environment.NewLine, lines);
    }
}
