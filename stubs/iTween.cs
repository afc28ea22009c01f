// Stand-in for iTween, a tweening library for Unity that no package registry serves: MoveTo,
// RotateTo and ScaleTo with a Hashtable of "x", "y", "z", "time" and "easetype" (other keys are
// ignored), and Stop(). Each tween is a component on its target that moves the named axes from their
// current values to the targets over "time" seconds of frames; a new tween of the same kind on the
// same object replaces the running one.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInBack }

    enum Kind { Move, Rotate, Scale }

    Kind kind;
    EaseType easeType;
    float duration, elapsed;
    Vector3 from;
    float?[] to;

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move);

    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Rotate);

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale);

    /// <summary>Ends every running tween where it is.</summary>
    public static void Stop()
    {
        foreach (iTween tween in Engine.SceneComponents<iTween>()) Destroy(tween);
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        foreach (iTween old in target.components.OfType<iTween>().ToList())
            if (old.kind == kind) Destroy(old);
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeInBack;
        tween.from = tween.Current;
        tween.to = new float?[3];
        string[] axes = { "x", "y", "z" };
        for (int i = 0; i < 3; i++)
            if (args.ContainsKey(axes[i])) tween.to[i] = Convert.ToSingle(args[axes[i]]);
    }

    Vector3 Current
    {
        get => kind == Kind.Move ? transform.position : kind == Kind.Rotate ? transform.rotation.eulerAngles : transform.localScale;
        set
        {
            if (kind == Kind.Move) transform.position = value;
            else if (kind == Kind.Rotate) transform.rotation = Quaternion.Euler(value);
            else transform.localScale = value;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = duration <= 0 ? 1 : Mathf.Min(1, elapsed / duration);
        Current = new Vector3(Ease(0, from.x, p), Ease(1, from.y, p), Ease(2, from.z, p));
        if (p >= 1) Destroy(this);
    }

    float Ease(int axis, float start, float p)
    {
        if (to[axis] == null) return start;
        float change = to[axis].Value - start;
        if (easeType == EaseType.linear) return start + change * p;
        const float s = 1.70158f;
        return start + change * p * p * ((s + 1) * p - s);
    }
}
