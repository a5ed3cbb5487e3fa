// The host: plays the engine's part for one player. It loads scenes through their builders, runs
// frames and turns the commands of the README (tap, drag, click, hold, release, key, wait, anim, move,
// pref, call, show, prefs) into the engine's input.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    readonly TextWriter output;
    int loads;

    public Host(TextWriter output)
    {
        this.output = output;
        Debug.Output = output.WriteLine;
        Engine.SceneBuilder = name => { string built = Scenes.Build(name); if (built != null) loads++; return built; };
    }

    /// <summary>Builds the scene and runs its first frame; false when there is no such scene.</summary>
    public bool Load(string scene)
    {
        if (!Engine.LoadScene(scene)) return false;
        Engine.Step();
        return true;
    }

    /// <summary>Runs one command line; a wrong one is reported and changes nothing.</summary>
    public void Execute(string line)
    {
        string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return;
        int loadsBefore = loads;
        try
        {
            switch (a[0])
            {
                case "tap": Tap(Active(a[1])); break;
                case "drag": Drag(Active(a[1]), F(a[2])); break;
                case "click": Click(a[1]); break;
                case "hold": Pointer(Active(a[1]), true); break;
                case "release": Pointer(Active(a[1]), false); break;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); Engine.Step(); break;
                case "wait": Engine.Run(F(a[1])); break;
                case "anim":
                    Any(a[1]).GetComponent<Animator>().SetState(int.Parse(a[2]), a[3], a.Length > 4 ? a[4] : "", a.Length > 5 ? F(a[5]) : 0f);
                    break;
                case "move": Any(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4])); Engine.Step(); break;
                case "pref":
                    if (PurchaseRecords().Contains(a[1])) throw new HostException(a[1] + " records a purchase: only billing sets it");
                    int i;
                    if (int.TryParse(a[2], out i)) PlayerPrefs.SetInt(a[1], i); else PlayerPrefs.SetString(a[1], string.Join(" ", a.Skip(2)));
                    PlayerPrefs.Save();
                    break;
                case "call": Call(Any(a[1]), a[2], a[3], a.Skip(4).ToArray()); Engine.Step(); break;
                case "show": Show(a.Length > 1 ? Any(a[1]).transform : null); break;
                case "prefs": foreach (var p in PlayerPrefs.All()) output.WriteLine(p.Key + " = " + p.Value); break;
                default: output.WriteLine("unknown command: " + a[0]); break;
            }
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is FormatException || e is HostException)
        {
            output.WriteLine("? " + (e is IndexOutOfRangeException ? "missing arguments for " + a[0] : e.Message));
        }
        // A scene that a script loaded (the same one again, too) gets its first frame (Start), as Load gives it.
        if (loads != loadsBefore) Engine.Step();
    }

    class HostException : Exception { public HostException(string m) : base(m) { } }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static GameObject Active(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) throw new HostException("no active object named " + name);
        return g;
    }
    /// <summary>The active object of that name, else an inactive one.</summary>
    static GameObject Any(string name)
    {
        GameObject g = GameObject.Find(name) ?? Resources.FindObjectsOfTypeAll<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name == name);
        if (g == null) throw new HostException("no object named " + name);
        return g;
    }

    /// <summary>The object's point on the screen of the camera that shows it: a button's own camera, else the main one.</summary>
    static Vector2 ScreenPoint(GameObject g)
    {
        DialogButton button = g.GetComponent<DialogButton>();
        Camera cam = button != null && button.cam != null ? button.cam : null;
        if (cam == null)
        {
            GameObject hud = GameObject.FindGameObjectWithTag("HUDCamera");
            cam = button != null && hud != null ? hud.GetComponent<Camera>() : Camera.main;
            if (cam == null && hud != null) cam = hud.GetComponent<Camera>();
        }
        if (cam == null) throw new HostException("no camera shows " + g.name);
        Collider c = g.GetComponent<Collider>();
        return cam.WorldToScreenPoint(c != null ? c.bounds.center : g.transform.position);
    }

    public void Tap(GameObject g)
    {
        Vector2 p = ScreenPoint(g);
        Input.SetPointer(p, true); Engine.Step();
        Input.SetPointer(p, false); Engine.Step();
    }

    public void Drag(GameObject g, float dx)
    {
        Vector2 p = ScreenPoint(g);
        Input.SetPointer(p, true); Engine.Step();
        for (int i = 1; i <= 10; i++) { Input.SetPointer(p + new Vector2(dx * i / 10f, 0), true); Engine.Step(); }
        Input.SetPointer(p + new Vector2(dx, 0), false); Engine.Step();
    }

    /// <summary>Runs the listeners that the scene bound to the uGUI button.</summary>
    public void Click(string name)
    {
        Button b = Active(name).GetComponent<Button>();
        if (b == null) throw new HostException(name + " is not a button");
        Engine.StartPending();
        b.Click();
        Engine.Step();
    }

    /// <summary>Pointer down or up on a hold button (the scene's pointer binding).</summary>
    public void Pointer(GameObject g, bool down)
    {
        HoldButton h = g.GetComponent<HoldButton>();
        if (h == null) throw new HostException(g.name + " is not a hold button");
        Engine.StartPending();
        try { (down ? h.down : h.up)?.Invoke(); }
        catch (Exception e) { Debug.LogException(e); }
        Engine.Step();
    }

    /// <summary>The saved keys that record a purchase: the remove-ads key and the store's product ids.</summary>
    static string[] PurchaseRecords()
    {
        return typeof(GameConstants).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.Name.StartsWith("string_Tag_For_InApp") || f.Name == "remove_Ads_Preference_Tag")
            .Select(f => (string)f.GetValue(null)).ToArray();
    }

    /// <summary>Calls a public method (starting it as a coroutine when it is one) or sets a public property or field.
    /// A purchase's success and restore handlers are billing's to call, not the player's, and the cash
    /// button's listener sells for a price that this version does not sell (its button is off).</summary>
    public void Call(GameObject g, string componentName, string member, string[] args)
    {
        if (member.IndexOf("Purchase", StringComparison.OrdinalIgnoreCase) >= 0 || member.IndexOf("Successfull", StringComparison.OrdinalIgnoreCase) >= 0
            || member.IndexOf("CashButton", StringComparison.OrdinalIgnoreCase) >= 0)
            throw new HostException(member + " answers billing: a purchase completes only through billing");
        Component c = g.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == componentName);
        if (c == null) throw new HostException(g.name + " has no " + componentName);
        Type t = c.GetType();
        MethodInfo m = t.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == member && x.GetParameters().Length == args.Length);
        if (m != null)
        {
            object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            object r = m.Invoke(c, values);
            if (r is IEnumerator) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
            else if (m.ReturnType != typeof(void)) output.WriteLine(member + " = " + r);
            return;
        }
        PropertyInfo prop = t.GetProperty(member);
        FieldInfo field = t.GetField(member);
        if (args.Length != 1 || (prop == null && field == null)) throw new HostException(componentName + " has no public " + member + " taking " + args.Length + " arguments");
        if (prop != null) prop.SetValue(c, Convert(args[0], prop.PropertyType));
        else field.SetValue(c, Convert(args[0], field.FieldType));
    }

    static object Convert(string s, Type t)
    {
        if (t == typeof(string)) return s;
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t == typeof(GameObject)) return Any(s);
        if (typeof(Component).IsAssignableFrom(t)) return Any(s).GetComponent(t);
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    /// <summary>Prints the active objects (or one subtree) with their texts, sprites and enabled states.</summary>
    public void Show(Transform root)
    {
        output.WriteLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        if (root != null) { Print(root, 0); return; }
        foreach (GameObject g in Resources.FindObjectsOfTypeAll<Transform>().Select(t => t.gameObject).Where(o => o.transform.parent == null && o.activeInHierarchy))
            Print(g.transform, 0);
    }

    void Print(Transform t, int depth)
    {
        if (!t.gameObject.activeInHierarchy) return;
        string info = "";
        foreach (Component c in t.GetComponents<Component>())
        {
            if (c is Text) info += " text=\"" + ((Text)c).text + "\"";
            else if (c is TextMesh) info += " text=\"" + ((TextMesh)c).text + "\"";
            if (c is Image && (((Image)c).overrideSprite ?? ((Image)c).sprite) != null) info += " sprite=" + (((Image)c).overrideSprite ?? ((Image)c).sprite).name;
            if (c is SpriteRenderer && ((SpriteRenderer)c).sprite != null) info += " sprite=" + ((SpriteRenderer)c).sprite.name;
            if (c is Renderer && ((Renderer)c).material.color != Color.white)
            {
                Color k = ((Renderer)c).material.color;
                info += string.Format(CultureInfo.InvariantCulture, " color={0:0.##},{1:0.##},{2:0.##}", k.r, k.g, k.b);
            }
            if (c is Renderer && !((Renderer)c).enabled) info += " [" + c.GetType().Name + " off]";
            if (c is Behaviour && !((Behaviour)c).enabled) info += " [" + c.GetType().Name + " off]";
            if (c is Collider && !((Collider)c).enabled) info += " [" + c.GetType().Name + " off]";
        }
        output.WriteLine(new string(' ', depth * 2) + t.name + info);
        foreach (Transform child in t) Print(child, depth + 1);
    }
}

/// <summary>The scene's pointer binding for a hold button (the engine's event trigger): what runs on pointer down and up.</summary>
public class HoldButton : MonoBehaviour
{
    public Action down, up;
}
