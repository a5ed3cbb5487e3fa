// The scenes, built in code as the engine would load them: objects, components, the values their
// fields get in the editor and the buttons' bindings. Art is blank: sprites and clips are named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Scene names are matched regardless of case, as the engine's build list does.
    static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);

    static void Add(string name, Action build) { builders[name] = build; }

    static Scenes() { Register(); }
    static partial void RegisterMenus();
    static partial void RegisterMission();
    static partial void RegisterApeHunt();
    static void Register() { RegisterMenus(); RegisterMission(); RegisterApeHunt(); }

    public static IEnumerable<string> Names { get { return builders.Keys; } }

    /// <summary>Builds the named scene and returns its own name; null when there is none.</summary>
    public static string Build(string name)
    {
        Action build;
        if (!builders.TryGetValue(name, out build)) return null;
        build();
        return builders.Keys.First(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
    }

    // ---- building blocks ----

    /// <summary>Where the 2D screens (HUD, menus) stand, away from the 3D world so that their rays meet only them.</summary>
    public static readonly Vector3 HudOrigin = new Vector3(1000, 0, 0);

    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, z);
        if (tag != null) g.tag = tag;
        return g;
    }

    /// <summary>Sets g inactive (before anything is added to it) and returns it.</summary>
    static GameObject Inactive(GameObject g) { g.SetActive(false); return g; }

    public static T With<T>(GameObject g, Action<T> init = null) where T : Component
    {
        T c = g.AddComponent<T>();
        if (init != null) init(c);
        return c;
    }

    /// <summary>A camera looking along +z: orthographic for a 2D screen, perspective for the world.</summary>
    public static Camera NewCamera(string name, string tag, Vector3 position, bool orthographic, Transform parent = null)
    {
        GameObject g = Obj(name, parent, position.x, position.y, position.z, tag);
        return With<Camera>(g, c => c.orthographic = orthographic);
    }

    /// <summary>The HUD camera of a 2D screen (tagged HUDCamera, and MainCamera when asked), at HudOrigin.</summary>
    public static Camera HudCamera(bool alsoMain = false)
    {
        Camera cam = NewCamera(alsoMain ? "Main Camera" : "HUDCamera", alsoMain ? "MainCamera" : "HUDCamera", HudOrigin + new Vector3(0, 0, -10), true);
        if (alsoMain) Obj("HUDCamera", cam.transform, tag: "HUDCamera").AddComponent<Camera>().orthographic = true;
        return cam;
    }

    /// <summary>The menus' camera (also Game Over's and Skip_Text's): main and HUD at HudOrigin, with the click sound's AudioSource.</summary>
    static Camera MenuCamera()
    {
        Camera cam = HudCamera(true);
        With<AudioSource>(cam.gameObject);
        return cam;
    }

    public static Sprite NewSprite(string name) { return new Sprite { name = name }; }
    public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>count placeholder sprites named prefix + number, numbered from first.</summary>
    static Sprite[] Sprites(string prefix, int count, int first = 1)
    {
        var s = new Sprite[count];
        for (int i = 0; i < count; i++) s[i] = NewSprite(prefix + (first + i));
        return s;
    }

    /// <summary>A sprite with a blank placeholder of that name.</summary>
    public static SpriteRenderer SpriteObj(string name, Transform parent, float x = 0, float y = 0, string sprite = null)
    {
        GameObject g = Obj(name, parent, x, y);
        return With<SpriteRenderer>(g, r => r.sprite = NewSprite(sprite ?? name));
    }

    /// <summary>A tappable 2D button: sprite, box collider and DialogButton.</summary>
    public static DialogButton TapButton(string name, Transform parent, float x, float y)
    {
        SpriteRenderer r = SpriteObj(name, parent, x, y);
        With<BoxCollider>(r.gameObject);
        return With<DialogButton>(r.gameObject);
    }

    public static TextMesh Label(string name, Transform parent, float x = 0, float y = 0, string text = "")
    {
        return With<TextMesh>(Obj(name, parent, x, y), t => t.text = text);
    }

    public static Text UiText(string name, Transform parent, string text = "")
    {
        return With<Text>(Obj(name, parent), t => t.text = text);
    }

    public static Image UiImage(string name, Transform parent, string sprite = null)
    {
        return With<Image>(Obj(name, parent), i => i.sprite = sprite == null ? null : NewSprite(sprite));
    }

    /// <summary>A uGUI button whose click runs the listener the scene binds to it.</summary>
    public static Button UiButton(string name, Transform parent, Action onClick)
    {
        Button b = With<Button>(Obj(name, parent));
        With<Image>(b.gameObject, i => i.sprite = NewSprite(name));
        if (onClick != null) b.onClick.AddListener(() => onClick());
        return b;
    }

    /// <summary>A hold button: the scene's pointer-down and pointer-up bindings.</summary>
    public static HoldButton HoldBtn(string name, Transform parent, Action down, Action up)
    {
        return With<HoldButton>(Obj(name, parent), h => { h.down = down; h.up = up; });
    }

    /// <summary>The rate-us dialog on g: rateUsDialog with its audio source and click sound, the text
    /// RateUsText when given, and the btnRateUs and btnLater buttons bound to onButtonClick.</summary>
    static rateUsDialog RateUsDialog(GameObject g, AudioSource audio, string clickClip, string text = null)
    {
        rateUsDialog dialog = With<rateUsDialog>(g, r => { r.audioSource = audio; r.clciksound = Clip(clickClip); });
        if (text != null) UiText("RateUsText", g.transform, text);
        UiButton("btnRateUs", g.transform, () => dialog.onButtonClick("btnRateUs"));
        UiButton("btnLater", g.transform, () => dialog.onButtonClick("btnLater"));
        return dialog;
    }
}
