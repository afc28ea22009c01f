/*
 * Drives a six-entry palette for the scene. An index, colorset (0-5), selects hex strings from
 * parallel arrays and a texture from textures, which are applied to the slide, debris, background
 * and camera, and to the cylinder material. The initialize methods pick a random index that
 * differs from the last three remembered ones and apply it at once. The transition methods step
 * through a fixed cycle and fade everything over 1.3 seconds with coroutines. The cylinder shader
 * cross-fades via _Blend, and reset_shader then commits the new texture to _MainTex.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class ColorManager : PrideVex.Singleton<ColorManager>
{
    public GameObject cylinder;
    public GameObject BG;
    public GameObject BGCLIMB;
    public GameObject SmashBomb;

    public Material slideMaterial;
    public Material cylinderMaterial;
    public Material cylinderMaterial2;

    public Material debrisMaterial;
    public Material debrisSmashMaterial;
    public Material debrisSmashBoomMaterial;

    public Camera mycamera;

    public Texture[] textures;
    public Texture[] testtextures;

    /// <summary>
    /// Each entry is one selectable texture set; TextureInitialize reads the first six textures of
    /// the chosen entry.
    /// </summary>
    public TextureList[] texturearray;


    /// <summary>
    /// Parallel palettes indexed by colorset, so each needs six entries, and each entry must hold
    /// at least eight hex digits in the RRGGBBAA form that hexToColor reads.
    /// </summary>
    public string[] slidecolor;
    public string[] bgcolor;
    public string[] bgcolor_night;
    public string[] debriscolor;

    public string[] debrisSmashcolor;
    public string[] debrisSmashbombcolor;

    public string[] startercolor;
    public string[] texturecolor;


    /// <summary>
    /// History of indices picked by the initialize methods; together with lastcolor they are the
    /// values the reroll loop refuses.
    /// </summary>
    public int prebgcolor = 0;
    public int preprebgcolor = 0;
    /// <summary>
    /// Set to the outgoing index by transitions and to -1 by initializations.
    /// </summary>
    public int prelastcolor;
    public int lastcolor;
    public int colorset = 0;

    public Container mycontainer;

    void Start()
    {

    }

    /// <summary>
    /// Copies six textures from texturearray[textureset] into textures, so each palette index 0-5
    /// gets a tower texture from the chosen set; both arrays need at least six entries.
    /// </summary>
    public void TextureInitialize(int textureset)
    {
        for (int i = 0; i < 6; i++)
        {
            textures[i] = texturearray[textureset].mytextures[i];
        }
    }

    public void ColorTransition()
    {

        // Chooses night (0) or day (1) background colours for this transition.
        int random = Random.Range(0, 2);
        // Fixed cycle 0→1→5→3→4→2→0, which visits all six palettes. A lastcolor outside 0-5 leaves
        // colorset unchanged.
        if (lastcolor == 0)
        {
            colorset = 1;
        }
        else if (lastcolor == 1)
        {
            colorset = 5;
        }
        else if (lastcolor == 5)
        {
            colorset = 3;
        }
        else if (lastcolor == 3)
        {
            colorset = 4;
        }
        else if (lastcolor == 2)
        {
            colorset = 0;
        }
        else if (lastcolor == 4)
        {
            colorset = 2;
        }

        prelastcolor = lastcolor;
        lastcolor = colorset;

        // Stops fades still running from a previous transition, so two coroutines never write the
        // same colour at once; each new fade starts from whatever colour was current. Its pending
        // texture swap is cancelled too, so it can't cut into the new blend.
        StopAllCoroutines();
        CancelInvoke("reset_shader");

        float myTime = 1.3f;

        StartCoroutine(ColorTo(slideMaterial, "_FrontColor", hexToColor(slidecolor[colorset]), myTime));
        StartCoroutine(ColorTo(slideMaterial, "_RightColor", hexToColor(slidecolor[colorset]), myTime));
        StartCoroutine(ColorTo(slideMaterial, "_RimColor", hexToColor(slidecolor[colorset]), myTime));

        // In Smash mode the boom material is not faded; DebrisBoomTo sets it in one step one
        // second later.
        if (mycontainer.mymode == GameMode.Smash)
        {
            StartCoroutine(ColorTo(debrisSmashMaterial, "_Color", hexToColor(debrisSmashcolor[colorset]), myTime));
            Invoke("DebrisBoomTo", 1f);
        }
        else
        {
            StartCoroutine(ColorTo(debrisMaterial, "_Color", hexToColor(debriscolor[colorset]), myTime));
        }

        // Only the camera background fades here; BG and BGCLIMB keep the colours set at
        // initialization. CamColorTo does not use its "_Color" argument.
        if (random == 0)
        {
            StartCoroutine(CamColorTo("_Color", hexToColor(bgcolor_night[colorset]), myTime));
        }
        else
        {
            StartCoroutine(CamColorTo("_Color", hexToColor(bgcolor[colorset]), myTime));
        }

        // The new texture goes into _Texture2 while _MainTex still holds the old one. TextureTo
        // ramps _Blend from 0 to 1. At 1.8 s, reset_shader moves the new texture into _MainTex and
        // sets _Blend back to 0, so the picture stays the same and the next transition starts from
        // it.
        cylinderMaterial.SetTexture("_Texture2", textures[colorset]);
        StartCoroutine(TextureTo(myTime));
        Invoke("reset_shader", myTime + 0.5f);
    }


    /// <summary>
    /// Called by its name through Invoke and CancelInvoke, so renaming it breaks those string
    /// calls.
    /// </summary>
    public void reset_shader()
    {
        cylinderMaterial.SetFloat("_Blend", 0);
        cylinderMaterial.SetTexture("_MainTex", textures[colorset]);
    }

    public void ColorInitialize()
    {
        int random = Random.Range(0, 2);
        // Rerolls only while colorset matches one of the three remembered values. For example,
        // with prebgcolor 2, preprebgcolor 4 and lastcolor 2, it rerolls until it gets 0, 1, 3 or
        // 5. Random.Range(0, 6) on ints never returns 6.
        while (prebgcolor == colorset || preprebgcolor == colorset || lastcolor == colorset)
        {
            colorset = Random.Range(0, 6);
        }

        // Shifts the history so the next initialization avoids this index and the one before it.
        preprebgcolor = prebgcolor;
        prebgcolor = colorset;
        lastcolor = colorset;
        prelastcolor = -1;

        // The top face keeps one fixed colour whatever the palette.
        slideMaterial.SetColor("_TopColor", hexToColor("FAFFCEFF"));
        slideMaterial.SetColor("_FrontColor", hexToColor(slidecolor[colorset]));
        slideMaterial.SetColor("_RightColor", hexToColor(slidecolor[colorset]));
        slideMaterial.SetColor("_RimColor", hexToColor(slidecolor[colorset]));

        if (random == 0)
        {
            mycamera.backgroundColor = hexToColor(bgcolor_night[colorset]);
            BG.GetComponent<Image>().color = hexToColor(bgcolor_night[colorset]);
            // BGCLIMB is tinted only in Climb mode.
            if (mycontainer.mymode == GameMode.Climb) BGCLIMB.GetComponent<Image>().color = hexToColor(bgcolor_night[colorset]);
        }
        else
        {
            mycamera.backgroundColor = hexToColor(bgcolor[colorset]);
            BG.GetComponent<Image>().color = hexToColor(bgcolor[colorset]);
            if (mycontainer.mymode == GameMode.Climb) BGCLIMB.GetComponent<Image>().color = hexToColor(bgcolor[colorset]);
        }

        if (mycontainer.mymode == GameMode.Smash)
        {
            debrisSmashMaterial.SetColor("_Color", hexToColor(debrisSmashcolor[colorset]));
            // Both Smash materials are set immediately here, unlike the delayed boom colour in
            // ColorTransition.
            debrisSmashBoomMaterial.SetColor("_Color", hexToColor(debrisSmashcolor[colorset]));
        }
        else
        {
            debrisMaterial.SetColor("_Color", hexToColor(debriscolor[colorset]));
        }

        cylinderMaterial.SetTexture("_MainTex", textures[colorset]);
        cylinderMaterial.SetFloat("_Blend", 0);
    }

    /// <summary>
    /// Reads the start colour when it begins, so a fade stopped mid-way by StopAllCoroutines is
    /// resumed from its partial colour. At 60 fps with inTime 1.3, t grows about 0.0128 per frame
    /// and finishes in about 78 frames. Clamping t to exactly 1 writes the target colour and ends
    /// the != 1.0f loop. With inTime 0 the first step is infinite and clamps straight to 1. While
    /// deltaTime is 0 (time scale 0), t does not advance.
    /// </summary>
    IEnumerator ColorTo(Material mat, string colorName, Color toColor, float inTime)
    {
        float t = 0.0f;
        Color fromColor = mat.GetColor(colorName);

        while (t != 1.0f)
        {
            t += Time.deltaTime / inTime;
            if (t > 1f)
            {
                t = 1f;
            }
            mat.SetColor(colorName, Color.Lerp(fromColor, toColor, t));
            yield return null;
        }
    }

    /// <summary>
    /// Same stepping as ColorTo, but it drives the shader's _Blend from 0 to 1 instead of a colour.
    /// </summary>
    IEnumerator TextureTo(float inTime)
    {
        float t = 0.0f;
        
        while (t != 1.0f)
        {
            t += Time.deltaTime / inTime;
            if (t > 1f)
            {
                t = 1f;
            }
            cylinderMaterial.SetFloat("_Blend", t);
            yield return null;
        }
    }


    /// <summary>
    /// Same stepping as ColorTo, applied to the camera's backgroundColor, which it reads at start.
    /// </summary>
    IEnumerator CamColorTo(string colorName, Color toColor, float inTime)
    {
        float t = 0.0f;
        Color fromColor = mycamera.backgroundColor;

        while (t != 1.0f)
        {
            t += Time.deltaTime / inTime;
            if (t > 1f)
            {
                t = 1f;
            }
            mycamera.backgroundColor = Color.Lerp(fromColor, toColor, t);
            yield return null;
        }
    }

    /// <summary>
    /// Same stepping, applied to the start colour of the ParticleSystem on SmashBomb. The component
    /// is fetched again on every frame.
    /// </summary>
    IEnumerator ParticleColorTo(Color toColor, float inTime)
    {
        float t = 0.0f;
        Color fromColor = SmashBomb.GetComponent<ParticleSystem>().startColor;

        while (t != 1.0f)
        {
            t += Time.deltaTime / inTime;
            if (t > 1f)
            {
                t = 1f;
            }
            SmashBomb.GetComponent<ParticleSystem>().startColor = Color.Lerp(fromColor, toColor, t);
            yield return null;
        }
    }

    /// <summary>
    /// Runs one second after a Smash transition starts, via Invoke by name.
    /// </summary>
    private void DebrisBoomTo()
    {
        debrisSmashBoomMaterial.SetColor("_Color", hexToColor(debrisSmashcolor[colorset]));
    }

    /// <summary>
    /// Removes every "0x" and "#", then reads four two-digit pairs as R, G, B and A. For example,
    /// "#FF000080" gives 255, 0, 0, 128, which Color32 converts to about (1, 0, 0, 0.5). Fewer than
    /// eight digits throws from Substring, and non-hex digits throw from byte.Parse.
    /// </summary>
    public static Color hexToColor(string hex)
    {
        hex = hex.Replace("0x", string.Empty);
        hex = hex.Replace("#", string.Empty);
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r, g, b, a);
    }

    /// <summary>
    /// Same selection and history as ColorInitialize, but it always uses day colours and
    /// debrisMaterial whatever the mode, and never touches BGCLIMB or the Smash materials.
    /// </summary>
    public void ColorInitializeex()
    {
        while (prebgcolor == colorset || preprebgcolor == colorset || lastcolor == colorset)
        {
            colorset = Random.Range(0, 6);
        }
        preprebgcolor = prebgcolor;
        prebgcolor = colorset;
        lastcolor = colorset;
        prelastcolor = -1;

        slideMaterial.SetColor("_TopColor", hexToColor("FAFFCEFF"));
        slideMaterial.SetColor("_FrontColor", hexToColor(slidecolor[colorset]));
        slideMaterial.SetColor("_RightColor", hexToColor(slidecolor[colorset]));
        slideMaterial.SetColor("_RimColor", hexToColor(slidecolor[colorset]));

        mycamera.backgroundColor = hexToColor(bgcolor[colorset]);
        debrisMaterial.SetColor("_Color", hexToColor(debriscolor[colorset]));
        BG.GetComponent<Image>().color = hexToColor(bgcolor[colorset]);

        cylinderMaterial.SetTexture("_MainTex", textures[colorset]);
        cylinderMaterial.SetFloat("_Blend", 0);
    }

    /// <summary>
    /// Same cycle and cross-fade as ColorTransition, but it always uses day background colours and
    /// fades only debrisMaterial.
    /// </summary>
    public void ColorTransitionex()
    {
        if (lastcolor == 0) colorset = 1;
        else if (lastcolor == 1) colorset = 5;
        else if (lastcolor == 5) colorset = 3;
        else if (lastcolor == 3) colorset = 4;
        else if (lastcolor == 2) colorset = 0;
        else if (lastcolor == 4) colorset = 2;

        prelastcolor = lastcolor;
        lastcolor = colorset;

        StopAllCoroutines();
        CancelInvoke("reset_shader");

        float myTime = 1.3f;

        StartCoroutine(ColorTo(slideMaterial, "_FrontColor", hexToColor(slidecolor[colorset]), myTime));
        StartCoroutine(ColorTo(slideMaterial, "_RightColor", hexToColor(slidecolor[colorset]), myTime));
        StartCoroutine(ColorTo(slideMaterial, "_RimColor", hexToColor(slidecolor[colorset]), myTime));
        StartCoroutine(ColorTo(debrisMaterial, "_Color", hexToColor(debriscolor[colorset]), myTime));
        StartCoroutine(CamColorTo("_Color", hexToColor(bgcolor[colorset]), myTime));

        cylinderMaterial.SetTexture("_Texture2", textures[colorset]);
        StartCoroutine(TextureTo(myTime));
        Invoke("reset_shader", myTime + 0.5f);

    }




    /// <summary>
    /// Serializable so Unity can show and save this nested array in the inspector as part of
    /// texturearray.
    /// </summary>
    [System.Serializable]
    public class TextureList
    {
        public Texture[] mytextures;
    }

}
