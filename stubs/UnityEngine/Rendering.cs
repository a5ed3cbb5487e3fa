// Stand-in for the game engine's (Unity's) cameras, renderers, art assets, audio and immediate-mode
// drawing. Nothing is drawn: states (enabled, sprite, colour, text) are kept so the host can show them,
// and missing art is a blank placeholder. Cameras map screen and world points both ways by one simple
// perspective (or orthographic) projection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.ActiveComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        // Pixels per unit at distance 1 (perspective) or per world unit (orthographic).
        float Scale { get { return orthographic ? Screen.height / 2f / orthographicSize : Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float k = orthographic ? Scale : Scale / Math.Max(local.z, 1e-4f);
            return new Vector3(Screen.width / 2f + local.x * k, Screen.height / 2f + local.y * k, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float k = orthographic ? Scale : Scale / Math.Max(s.z, 1e-4f);
            var local = new Vector3((s.x - Screen.width / 2f) / k, (s.y - Screen.height / 2f) / k, s.z);
            return transform.position + transform.rotation * local;
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            if (orthographic)
                return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), transform.forward);
            var dir = new Vector3((s.x - Screen.width / 2f) / Scale, (s.y - Screen.height / 2f) / Scale, 1f);
            return new Ray(transform.position, transform.rotation * dir);
        }
        public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(new Vector3(v.x * Screen.width, v.y * Screen.height, 0)); }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
    }

    public class Renderer : Component
    {
        internal bool enabledFlag = true;
        Material mat;
        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
        public Material material { get { return mat ?? (mat = new Material()); } }
        /// <summary>
        /// Here material and sharedMaterial are one object, so a colour set through material
        /// reaches every renderer sharing it, unlike Unity, where the material getter gives the
        /// renderer its own copy of the shared material.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { mat = value; } }
        public int sortingOrder;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 p) { }
    }

    public class Texture : Object
    {
        public int width = 1, height = 1;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>A blank sprite: the art is not in the repository.</summary>
    public class Sprite : Object
    {
        public Rect rect = new Rect(0, 0, 100, 100);
        public Rect textureRect { get { return rect; } }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public static class GUI
    {
        public static int depth;
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Gizmos
    {
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }

    public static class Graphics
    {
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Records what plays; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;
        /// <summary>The clips played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void Play() { played.Add(clip); }
        public void PlayOneShot(AudioClip c) { played.Add(c); }
        public void PlayOneShot(AudioClip c, float volumeScale) { played.Add(c); }
        public void Stop() { }
        /// <summary>
        /// This records nothing and creates no object, unlike Unity, which makes a temporary object
        /// with an AudioSource at the position to play the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }
    public class AudioListener : Behaviour
    {
    }
}
