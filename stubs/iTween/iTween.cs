// Stand-in for the iTween tweening package: a small working replacement for the calls the scripts
// make. Each call adds an iTween component to the target; when its delay is over it takes the
// current value (position, scale, rotation or alpha), moves it to the asked end over scaled time
// (linear easing for every ease type), loops if asked, and otherwise sets the end exactly, sends
// "oncomplete" and removes itself.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInBack, easeOutBack, easeInOutExpo, easeOutElastic }

    public enum LoopType { none, loop, pingPong }

    enum Kind { MoveTo, MoveBy, ScaleTo, RotateTo, FadeTo }

    Hashtable args;
    Kind kind;
    LoopType loopType;
    float delay;
    float duration;
    float elapsed;
    bool running;
    bool stopped;
    bool backwards;
    bool isLocal;

    Vector3 from;
    Vector3 to;

    // FadeTo: the colored components of the target and its children, with their starting alphas.
    List<Component> faded = new List<Component>();
    List<float> fromAlpha = new List<float>();
    float toAlpha;

    /// <summary>
    /// Pairs the arguments up as key, value, key, value...
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }

    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleTo); }

    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateTo); }

    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.FadeTo); }

    /// <summary>
    /// Ends every tween on the target where it stands.
    /// </summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.Dispose();
        }
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        // Keys are read without regard to case ("EaseType" and "easetype" alike).
        tween.args = new Hashtable();
        foreach (DictionaryEntry entry in args)
        {
            tween.args[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        }
        tween.kind = kind;
        tween.delay = tween.GetFloat("delay", 0f);
        tween.isLocal = tween.args["islocal"] is bool && (bool)tween.args["islocal"];
        tween.loopType = tween.args["looptype"] is LoopType ? (LoopType)tween.args["looptype"] : LoopType.none;
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }
        float step = Time.deltaTime;
        if (!running)
        {
            delay -= step;
            if (delay > 0f)
            {
                return;
            }
            step = -delay;
            Begin();
            if (stopped)
            {
                return;
            }
        }

        elapsed += step;
        if (elapsed < duration)
        {
            Apply(backwards ? 1f - elapsed / duration : elapsed / duration);
            return;
        }

        Apply(backwards ? 0f : 1f);
        if (loopType == LoopType.loop)
        {
            elapsed = 0f;
        }
        else if (loopType == LoopType.pingPong)
        {
            elapsed = 0f;
            backwards = !backwards;
        }
        else
        {
            Complete();
            Dispose();
        }
    }

    /// <summary>
    /// Takes the start values when the delay is over. A tween of the same kind already running on
    /// the object gives way to this one, unless both were asked with the same arguments: then
    /// this one is dropped and the running one goes on.
    /// </summary>
    void Begin()
    {
        foreach (iTween other in GetComponents<iTween>())
        {
            if (other == this || !other.running || other.stopped || SameKind(other.kind) != SameKind(kind))
            {
                continue;
            }
            if (SameArguments(other.args))
            {
                Dispose();
                return;
            }
            other.Dispose();
        }
        running = true;

        float distance;
        if (kind == Kind.FadeTo)
        {
            CollectFaded();
            toAlpha = GetFloat("alpha", 0f);
            distance = fromAlpha.Count > 0 ? Mathf.Abs(toAlpha - fromAlpha[0]) : 0f;
        }
        else
        {
            from = Current();
            to = Target();
            distance = Vector3.Distance(from, to);
        }

        if (args.ContainsKey("speed"))
        {
            float speed = GetFloat("speed", 0f);
            duration = speed > 0f ? distance / speed : 0f;
        }
        else
        {
            duration = GetFloat("time", 1f);
        }
    }

    static int SameKind(Kind k)
    {
        return k == Kind.MoveBy ? (int)Kind.MoveTo : (int)k;
    }

    bool SameArguments(Hashtable others)
    {
        if (others.Count != args.Count)
        {
            return false;
        }
        foreach (DictionaryEntry entry in args)
        {
            if (!others.ContainsKey(entry.Key) || !Equals(others[entry.Key], entry.Value))
            {
                return false;
            }
        }
        return true;
    }

    Vector3 Current()
    {
        switch (kind)
        {
            case Kind.ScaleTo:
                return transform.localScale;
            case Kind.RotateTo:
                return isLocal ? transform.localEulerAngles : transform.eulerAngles;
            default:
                return isLocal ? transform.localPosition : transform.position;
        }
    }

    /// <summary>
    /// The end value: "position" or "scale" (a Vector3 or a Transform) first, then x, y, z for
    /// single axes; axes not given keep their current value. MoveBy adds them to the start.
    /// </summary>
    Vector3 Target()
    {
        Vector3 end = from;
        if (kind == Kind.MoveBy)
        {
            return from + new Vector3(GetFloat("x", 0f), GetFloat("y", 0f), GetFloat("z", 0f));
        }

        object whole = kind == Kind.MoveTo ? args["position"] : kind == Kind.ScaleTo ? args["scale"] : null;
        if (whole is Vector3)
        {
            end = (Vector3)whole;
        }
        else if (whole is Transform)
        {
            end = kind == Kind.ScaleTo ? ((Transform)whole).localScale : ((Transform)whole).position;
        }
        end.x = GetFloat("x", end.x);
        end.y = GetFloat("y", end.y);
        end.z = GetFloat("z", end.z);
        return end;
    }

    void Apply(float t)
    {
        if (kind == Kind.FadeTo)
        {
            for (int i = 0; i < faded.Count; i++)
            {
                SetAlpha(faded[i], fromAlpha[i] + (toAlpha - fromAlpha[i]) * t);
            }
            return;
        }

        Vector3 value = Vector3.Lerp(from, to, t);
        switch (kind)
        {
            case Kind.ScaleTo:
                transform.localScale = value;
                break;
            case Kind.RotateTo:
                if (isLocal)
                {
                    transform.localEulerAngles = value;
                }
                else
                {
                    transform.eulerAngles = value;
                }
                break;
            default:
                if (isLocal)
                {
                    transform.localPosition = value;
                }
                else
                {
                    transform.position = value;
                }
                break;
        }
    }

    /// <summary>
    /// The target and its children each fade the color they show: a sprite's color, a UI
    /// graphic's color, or else the renderer's material color.
    /// </summary>
    void CollectFaded()
    {
        foreach (Transform child in GetComponentsInChildren<Transform>())
        {
            Component colored = child.GetComponent<SpriteRenderer>();
            if (colored == null)
            {
                colored = child.GetComponent<Graphic>();
            }
            if (colored == null)
            {
                colored = child.GetComponent<Renderer>();
            }
            if (colored != null)
            {
                faded.Add(colored);
                fromAlpha.Add(GetColor(colored).a);
            }
        }
    }

    static Color GetColor(Component colored)
    {
        if (colored is SpriteRenderer)
        {
            return ((SpriteRenderer)colored).color;
        }
        if (colored is Graphic)
        {
            return ((Graphic)colored).color;
        }
        return ((Renderer)colored).material.color;
    }

    static void SetAlpha(Component colored, float alpha)
    {
        Color color = GetColor(colored);
        color.a = alpha;
        if (colored is SpriteRenderer)
        {
            ((SpriteRenderer)colored).color = color;
        }
        else if (colored is Graphic)
        {
            ((Graphic)colored).color = color;
        }
        else
        {
            ((Renderer)colored).material.color = color;
        }
    }

    /// <summary>
    /// Sends "oncomplete" to "oncompletetarget" (the tweened object when not given), with
    /// "oncompleteparams" when given.
    /// </summary>
    void Complete()
    {
        string message = args["oncomplete"] as string;
        if (string.IsNullOrEmpty(message))
        {
            return;
        }
        GameObject receiver = args["oncompletetarget"] as GameObject;
        if (receiver == null)
        {
            receiver = gameObject;
        }
        if (args.ContainsKey("oncompleteparams"))
        {
            receiver.SendMessage(message, args["oncompleteparams"]);
        }
        else
        {
            receiver.SendMessage(message);
        }
    }

    void Dispose()
    {
        if (!stopped)
        {
            stopped = true;
            Destroy(this);
        }
    }

    float GetFloat(string key, float fallback)
    {
        object value = args[key];
        return value == null ? fallback : Convert.ToSingle(value);
    }
}
