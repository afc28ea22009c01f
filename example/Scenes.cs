/*
 * Builds the scenes that the host loads by name: Register hands one builder per scene to Engine,
 * and Engine.Load runs it after destroying the old objects, so Register must come before the first
 * load. Each builder makes its objects through small helpers that set parent, tag, collider,
 * screen height and active state, then stores them in the fields of the scene's scripts (Container
 * and ColorManager, or GAMEPLAY2) so those scripts find them. Templates go through Engine.Prefab,
 * which takes them out of the scene. Panels is shared static state that each builder empties and
 * refills with the UI objects to report.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes as the Unity editor would load them: every object and field their scripts
/// read. Art is blank: textures, sounds and meshes are placeholders with names.
/// </summary>
public static class Scenes
{
    public const string Main = "MainSceneCOLORED", Game = "GAME";

    /// <summary>The UI objects whose showing the example reports.</summary>
    public static readonly List<GameObject> Panels = new List<GameObject>();

    /// <summary>
    /// Screen.height / 2 is integer division before the float conversion: with the stub's 1920 it
    /// gives 960, the middle of the screen, while parked is 2880, one and a half heights, beyond
    /// the screen's top edge, so an active object placed there is not on screen.
    /// </summary>
    static readonly float shown = Screen.height / 2, parked = Screen.height * 1.5f;

    public static void Register()
    {
        Engine.Register(Main, BuildMain);
        Engine.Register(Game, BuildGame);
    }

    /// <summary>
    /// The `if (parent)` test uses Unity's object truth test, so a null or destroyed parent leaves
    /// the object at the root. Activation comes after parenting, so an object under an inactive
    /// parent stays inactive in the hierarchy whatever its own flag.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>An object that takes part in contacts, with its tag; a trigger is entered, not hit.</summary>
    static GameObject Solid(string name, string tag, GameObject parent = null, bool active = true, bool trigger = false)
    {
        GameObject go = Obj(name, parent, active);
        go.tag = tag;
        // The collider is what lets Engine.Touch deliver contacts to this object; without one,
        // Touch throws.
        go.AddComponent<Collider>().isTrigger = trigger;
        return go;
    }

    static GameObject Trigger(string name, string tag, GameObject parent = null, bool active = true) => Solid(name, tag, parent, active, true);

    /// <summary>A UI object at a height on the screen.</summary>
    static GameObject Ui(string name, GameObject parent, float y = 0, bool active = true, string tag = "Untagged")
    {
        // The RectTransform makes it a UI object; its y is a local height relative to the parent,
        // so children of a parked panel move with it.
        var go = new GameObject(name, typeof(RectTransform)) { tag = tag };
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(0, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>A UI object that the example reports while it is on screen.</summary>
    static GameObject Panel(string name, GameObject parent, float y = 0, bool active = true, string tag = "Untagged")
    {
        GameObject go = Ui(name, parent, y, active, tag);
        // Only objects made here land in Panels; objects made with Ui alone, such as BG or the
        // game scene's GAMEOVERBG, are never reported.
        Panels.Add(go);
        return go;
    }

    static Text Label(string name, GameObject parent, bool active = true) => Ui(name, parent, 0, active).AddComponent<Text>();

    static AudioSource Sound(string name) => Obj(name).AddComponent<AudioSource>();

    static T With<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

    static void BuildMain()
    {
        // Panels is static and Engine.Load keeps static fields, so without this clear the list
        // would still hold the destroyed objects of the previous scene.
        Panels.Clear();
        var c = new GameObject("Container").AddComponent<Container>();
        var colors = new GameObject("ColorManager").AddComponent<ColorManager>();

        // the tower, the ball and the track
        c.middle = Obj("middle");
        c.middle.transform.position = new Vector3(0, 2.5f, 0);
        c.extraMiddle = Obj("extraMiddle", null, false);
        c.outCollider = Obj("outCollider");
        c.particles = Obj("stars");
        With<ParticleEmitter>(c.particles);
        c.BallContainer = Obj("BallContainer");
        c.BallContainer.transform.position = new Vector3(0, 2.16f, -1f);
        With<Animator>(c.BallContainer);
        // Sixteen balls, all inactive and stacked at the container's origin, each with a Ball
        // script that forwards its contacts to the Container and a gravity-free Rigidbody.
        c.balls = Enumerable.Range(0, 16).Select(i => Solid("ball" + i, "Untagged", c.BallContainer, false)).ToArray();
        foreach (GameObject ball in c.balls)
        {
            ball.transform.localPosition = Vector3.zero;
            With<Ball>(ball);
            With<Rigidbody>(ball).useGravity = false;
        }
        c.fakeball = Obj("fakeball", c.BallContainer);
        c.fakeball.transform.localPosition = new Vector3(0, 0.2f, 0);
        With<Rigidbody>(c.fakeball);
        // Obj puts the object in the scene first; Prefab then removes it, so it is neither updated
        // nor found by Engine.Objects.
        c.boom = Engine.Prefab(Obj("boom"));
        With<ParticleSystem>(c.boom);
        c.slide = Engine.Prefab(Solid("slide", "slide"));
        c.debris = Engine.Prefab(Solid("debris", "debris"));
        With<MeshRenderer>(c.debris);
        c.TRIGGER = Engine.Prefab(Trigger("TRIGGER", "TRIGGER"));
        // Six gem templates, gem0 to gem5, each a trigger tagged Gem.
        c.gemset = Enumerable.Range(0, 6).Select(i => Engine.Prefab(Trigger("gem" + i, "Gem"))).ToArray();
        c.jumpSlide = Solid("jumpSlide", "planeslide");
        // The bottom trigger must become a child before the Prefab call below, because Prefab
        // removes only the tree it sees at that moment; a child added later would stay in the
        // scene.
        Trigger("jumpSlideBottom", "jumpSlideBottom", c.jumpSlide);
        Engine.Prefab(c.jumpSlide);
        // climbMode starts inactive, so its children are inactive in the hierarchy even where
        // their own flag is true; jumpHolder, fallCheck and fallHit are also off themselves, so
        // activating climbMode alone does not show them.
        c.climbMode = Obj("climbMode", null, false);
        c.bottomSlide = Solid("bottomSlide", "planeslide", c.climbMode);
        c.jumpCheck = Trigger("jumpCheck", "jumpSuccess", c.climbMode);
        c.jumpHolder = Solid("jumpHolder", "jumpHolder", c.climbMode, false);
        c.fallCheck = Trigger("fallCheck", "jumpSlideFall", c.climbMode, false);
        c.fallHit = Trigger("fallHit", "jumpSlideFallHit", c.climbMode, false);

        c.opening = Sound("opening");
        c.start = Sound("start");
        c.over = Sound("over");
        c.errorsound = Sound("error");
        c.gemsound = Sound("gem");
        c.gemcollect = Sound("gemcollect");
        c.giftopen = Sound("giftopen");
        c.cheers = Sound("cheers");
        c.Glass = Sound("glass");
        // Range(1, 28) yields 1 to 28, so the sounds are note1 to note28.
        c.successsounds7 = Enumerable.Range(1, 28).Select(i => Sound("note" + i)).ToArray();

        GameObject cam = Obj("camera");
        c.gameCamera = With<GameCamera>(cam);
        c.gameCamera.ball = c.BallContainer;
        c.gameCamera.container = c;
        // The light gets its own object, while the tower reference is the same middle object the
        // ColorManager later colours.
        c.gameCamera.mylight = With<Light>(Obj("light"));
        c.gameCamera.myCylinder = c.middle;
        c.mypurchaser = With<Purchaser>(Obj("Purchaser"));
        c.myshare = With<NativeShare>(Obj("NativeShare"));

        // the screens and buttons
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        // BG sits in the middle of the screen and is made with Ui, not Panel, so it is never
        // reported.
        colors.BG = Ui("BG", canvas, shown);
        With<Image>(colors.BG);
        // One object is shared by the Container and the ColorManager, so a change made through
        // either field shows in both.
        c.BGCLIMB = colors.BGCLIMB = Panel("BGCLIMB", canvas, shown, false);
        With<Image>(c.BGCLIMB);
        With<Animator>(c.BGCLIMB);
        c.LOGO = Panel("LOGO", canvas, shown);
        With<Animator>(c.LOGO);
        c.GAMESTART_OVERLAYS = Panel("GAMESTART_OVERLAYS", canvas, shown);
        With<Animator>(c.GAMESTART_OVERLAYS);
        c.highscoreText = Label("highscoreText", c.GAMESTART_OVERLAYS);
        With<Animator>(c.highscoreText.gameObject);
        c.GAMEMODES = Panel("GAMEMODES", c.GAMESTART_OVERLAYS, 574f, true, "gamemode");
        // Each of the four buttons is tagged with its own name, all at the same height below the
        // overlays' centre.
        foreach (string button in new[] { "balls", "pattern", "facebooklike", "purchase" })
            Panel(button, c.GAMESTART_OVERLAYS, -200f, true, button);
        // The two sound buttons share a height; only SOUNDON starts active, so exactly one shows
        // at first.
        c.SOUNDON = Panel("SOUNDON", c.GAMESTART_OVERLAYS, -400f, true, "soundon");
        c.SOUNDOFF = Panel("SOUNDOFF", c.GAMESTART_OVERLAYS, -400f, false, "soundoff");
        c.TAPTOPLAY = Panel("TAPTOPLAY", canvas, shown, false);
        c.tapToPlay = Label("tapToPlay", c.TAPTOPLAY);
        c.scoreText = Label("scoreText", canvas, false);
        c.scoreTxt = c.scoreText.gameObject;
        c.gemscoreText = Label("gemscoreText", canvas);
        c.gemscoreTxt = c.gemscoreText.gameObject;
        // The timer parent is a root object, not a canvas child, and starts inactive, so the label
        // is hidden although its own flag is true.
        c.timeText = Label("timeText", Obj("timer", null, false));
        c.GIFT = Panel("GIFT", canvas, shown, false, "gift");
        c.giftText = Label("giftText", c.GIFT);
        c.GIFT_SPARK = Panel("GIFT_SPARK", canvas, shown, false);
        c.GIFT_SPARK2 = Panel("GIFT_SPARK2", canvas, shown, false);
        c.VIDEOAD = Panel("VIDEOAD", canvas, shown, false, "VIDEOAD");
        c.PLAYICON = Panel("PLAYICON", c.VIDEOAD);
        c.PLAYICON2 = Panel("PLAYICON2", c.VIDEOAD, 0, false);
        c.GIFTBOX = Panel("GIFTBOX", canvas, shown, false);
        c.GIFTBOX2 = Panel("GIFTBOX2", canvas, shown, false);
        c.GIFTBOX3 = Panel("GIFTBOX3", canvas, shown, false);
        c.VIDEOADREWARD = Panel("VIDEOADREWARD", canvas, shown, false);
        foreach (GameObject box in new[] { c.GIFTBOX, c.GIFTBOX2, c.GIFTBOX3, c.VIDEOADREWARD }) With<Animator>(box);
        c.GAMEOVERBG = Panel("GAMEOVERBG", canvas, shown, false);
        With<Animator>(c.GAMEOVERBG);
        // The overlays start active but parked off screen, unlike the other game-over panels,
        // which start inactive.
        c.GAMEOVERBG_OVERLAYS = Panel("GAMEOVERBG_OVERLAYS", canvas, parked);
        c.endscoreText = Label("endscoreText", c.GAMEOVERBG_OVERLAYS);
        c.REWARDICON1 = Panel("REWARDICON1", c.GAMEOVERBG_OVERLAYS, 0, false);
        c.REWARDICON2 = Panel("REWARDICON2", c.GAMEOVERBG_OVERLAYS, 0, false);
        c.GAMEOVERBG_BALLS = Panel("GAMEOVERBG_BALLS", canvas, parked, false);
        // One locker and one check mark per ball, sixteen each; the lockers start shown and the
        // checks hidden.
        c.lockers = Enumerable.Range(0, 16).Select(i => Panel("locker" + i, c.GAMEOVERBG_BALLS)).ToArray();
        c.checklockers = Enumerable.Range(0, 16).Select(i => Panel("checkball" + i, c.GAMEOVERBG_BALLS, 0, false)).ToArray();
        c.GAMEOVERBG_TEXTURES = Panel("GAMEOVERBG_TEXTURES", canvas, parked, false);
        c.texturelockers = Enumerable.Range(0, 8).Select(i => Panel("texturelocker" + i, c.GAMEOVERBG_TEXTURES)).ToArray();
        c.texturechecklockers = Enumerable.Range(0, 8).Select(i => Panel("checktexture" + i, c.GAMEOVERBG_TEXTURES, 0, false)).ToArray();
        c.GAMEOVERBG_MODES = Panel("GAMEOVERBG_MODES", canvas, parked, false);
        // The flags default to 0, so only the first ball and, below, the first pattern start as 1.
        c.is_unlocked = new int[16];
        c.is_unlocked[0] = 1;
        c.is_unlocked_texture = new int[8];
        c.is_unlocked_texture[0] = 1;

        // the palettes and patterns
        colors.mycontainer = c;
        colors.cylinder = c.middle;
        // The Camera goes on the same object as the GameCamera made above.
        colors.mycamera = With<Camera>(cam);
        colors.SmashBomb = Obj("SmashBomb");
        With<ParticleSystem>(colors.SmashBomb);
        colors.slideMaterial = new Material { name = "slide" };
        colors.cylinderMaterial = new Material { name = "tower" };
        colors.cylinderMaterial2 = new Material { name = "tower2" };
        colors.debrisMaterial = new Material { name = "debris" };
        colors.debrisSmashMaterial = new Material { name = "debrisSmash" };
        colors.debrisSmashBoomMaterial = new Material { name = "debrisSmashBoom" };
        // Six empty slots, left null here.
        colors.textures = new Texture[6];
        // Eight pattern sets of six textures each, named by set and index: set 3, index 5 gives
        // pattern3-5.
        colors.texturearray = Enumerable.Range(0, 8).Select(p => new ColorManager.TextureList
        {
            mytextures = Enumerable.Range(0, 6).Select(i => new Texture { name = "pattern" + p + "-" + i }).ToArray()
        }).ToArray();
        // Each colour array has six entries, as many as the textures array has slots.
        colors.slidecolor = new[] { "F25F5CFF", "247BA0FF", "70C1B3FF", "FFE066FF", "50514FFF", "9B5DE5FF" };
        colors.bgcolor = new[] { "FDF0D5FF", "E0F4FFFF", "E8FFF8FF", "FFF9DBFF", "EDEDEDFF", "F3E8FFFF" };
        colors.bgcolor_night = new[] { "3D1A1AFF", "0B2A3AFF", "123A33FF", "3A3411FF", "1E1E1EFF", "2A1640FF" };
        colors.debriscolor = new[] { "2B2D42FF", "FF6B6BFF", "F25F5CFF", "247BA0FF", "FFE066FF", "00BBF9FF" };
        colors.debrisSmashcolor = new[] { "8D99AEFF", "FFA69EFF", "F79D84FF", "6CA6C1FF", "FFF1A8FF", "7FDBFFFF" };
    }

    static void BuildGame()
    {
        Panels.Clear();
        var g = new GameObject("GAMEPLAY2").AddComponent<GAMEPLAY2>();
        string[] colours = { "red", "blue", "green", "yellow" };
        // The four materials follow the order of colours, which the match sounds below also
        // follow.
        g.materials = colours.Select(n => new Material { name = n }).ToArray();
        g.material1 = new Material { name = "white" };
        // Four cube templates: cube i gets cubecolor i + 1 and material i, so i = 0 gives
        // cubecolor 1 with the red material; the transforms, not the objects, are stored.
        g.cubesPrefabs3d = Enumerable.Range(0, 4).Select(i =>
        {
            GameObject cube = Engine.Prefab(Solid("cube", "cube"));
            With<CUBEVALUES>(cube).cubecolor = i + 1;
            With<MeshRenderer>(cube).material = g.materials[i];
            With<Rigidbody>(cube);
            return cube.transform;
        }).ToArray();
        // Twenty slots each, all left null by this builder.
        g.cubes3d = new GameObject[20];
        g.rend = new Renderer[20];
        g.cubev = new CUBEVALUES[20];
        g.gemsounds = colours.Select(n => Sound("match " + n)).ToArray();
        g.floor = Solid("floor", "floor");
        g.Start_Point = Obj("Start_Point");
        g.opening = Sound("opening");
        g.bottom = Sound("bottom");
        g.top = Sound("top");
        g.point = Sound("point");
        g.over = Sound("over");
        g.jackpot = Sound("jackpot");
        g.success = Sound("success");
        g.cheers = Sound("cheers");

        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        // finger is the only object here made centred and reported from the start.
        g.finger = Panel("finger", canvas, shown);
        g.GAMEOVERBG = Ui("GAMEOVERBG", canvas, shown);
        With<Animator>(g.GAMEOVERBG);
        g.SCOREBOX = Ui("SCOREBOX", canvas, shown);
        With<Animator>(g.SCOREBOX);
        g.scoreText = Label("scoreText", canvas);
        g.highscoreText = Label("highscoreText", canvas);
        g.bonusText = Label("bonusText", canvas);
        With<Animator>(g.bonusText.gameObject);
        // Parked off screen like the main scene's game-over overlays.
        g.GAMEOVERBG_OVERLAYS = Panel("GAMEOVERBG_OVERLAYS", canvas, parked);
        g.endscoreText = Label("endscoreText", g.GAMEOVERBG_OVERLAYS);
    }
}
