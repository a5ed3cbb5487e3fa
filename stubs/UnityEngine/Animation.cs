// Stand-in for the game engine's (Unity's) animation. The game's animator controllers and clips are
// missing assets, so an Animator keeps its parameters and layer weights, and per layer a current state
// (name, tag, normalized time advancing with scaled time) that changes only when the host or a test
// sets it (SetState). Legacy Animation plays a named clip for its length, then stops.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string fullName, shortName, tag;
        internal float time, stateLength;
        public float normalizedTime { get { return time; } }
        public int fullPathHash { get { return Animator.StringToHash(fullName); } }
        public int nameHash { get { return fullPathHash; } }
        public bool IsName(string name) { return name == shortName || name == fullName; }
        public bool IsTag(string t) { return t == tag; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();
        public float speed = 1f;
        public bool isInitialized { get { return isActiveAndEnabled; } }

        /// <summary>A stable hash of the name, the same for the same text.</summary>
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name ?? "") { h ^= c; h *= 16777619; }
            return (int)h;
        }

        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { object v; return parameters.TryGetValue(id, out v) && v is bool && (bool)v; }
        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { parameters[id] = value; }
        /// <summary>Moves the value toward the target, reaching it over about dampTime.</summary>
        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            float cur = GetFloat(id);
            parameters[id] = dampTime <= 0f ? value : cur + (value - cur) * Mathf.Clamp01(deltaTime / dampTime);
        }
        public float GetFloat(int id) { object v; return parameters.TryGetValue(id, out v) && v is float ? (float)v : 0f; }

        public void SetLayerWeight(int layer, float weight) { weights[layer] = weight; }
        public float GetLayerWeight(int layer) { float w; return weights.TryGetValue(layer, out w) ? w : layer == 0 ? 1f : 0f; }
        public bool IsInTransition(int layer) { return false; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            AnimatorStateInfo s;
            return states.TryGetValue(layer, out s) ? s : new AnimatorStateInfo { fullName = "", shortName = "", tag = "", stateLength = 1f };
        }

        /// <summary>Stand-in for the missing controller: puts the layer in a state ("Name" or "Layer.Name"),
        /// with a tag and a normalized time; the time then advances one per second of scaled time.</summary>
        public void SetState(int layer, string state, string stateTag = "", float normalizedTime = 0f)
        {
            int dot = state.LastIndexOf('.');
            string shortName = dot >= 0 ? state.Substring(dot + 1) : state;
            string full = dot >= 0 ? state : (layer == 0 ? "Base Layer" : "Layer" + layer) + "." + state;
            states[layer] = new AnimatorStateInfo { fullName = full, shortName = shortName, tag = stateTag ?? "", time = normalizedTime, stateLength = 1f };
        }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { }

        void Update()
        {
            foreach (int layer in states.Keys.ToList())
            {
                AnimatorStateInfo s = states[layer];
                s.time += Time.deltaTime * speed / s.stateLength;
                states[layer] = s;
            }
        }
    }
    public enum AvatarIKGoal { RightHand }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
    }
    public enum WrapMode { Default, Loop, PingPong }
    public enum QueueMode { CompleteOthers, PlayNow }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
        public float length = 1f;
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        readonly Dictionary<string, AnimationState> clipStates = new Dictionary<string, AnimationState>();
        readonly Queue<string> queue = new Queue<string>();
        AnimationState current;

        /// <summary>The clip of that name; a clip that isn't set on the component gets the fixed length of one second.</summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!clipStates.TryGetValue(name, out s))
                {
                    float len = clip != null && clip.name == name ? clip.length : 1f;
                    clipStates[name] = s = new AnimationState { name = name, length = len, wrapMode = clip != null && clip.name == name ? clip.wrapMode : wrapMode };
                }
                return s;
            }
        }
        public bool isPlaying { get { return current != null; } }
        public bool IsPlaying(string name) { return current != null && current.name == name; }
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name)
        {
            queue.Clear();
            current = this[name];
            current.time = 0f;
            return true;
        }
        public void CrossFade(string name) { Play(name); }
        public void PlayQueued(string name) { PlayQueued(name, QueueMode.CompleteOthers); }
        public void PlayQueued(string name, QueueMode mode)
        {
            if (mode == QueueMode.PlayNow || current == null) Play(name);
            else queue.Enqueue(name);
        }
        public void Stop() { current = null; queue.Clear(); }

        void Start() { if (playAutomatically && clip != null && current == null) Play(); }
        void Update()
        {
            if (current == null) return;
            current.time += Time.deltaTime * current.speed;
            if (current.time < current.length) return;
            if (current.wrapMode == WrapMode.Loop || current.wrapMode == WrapMode.PingPong) { current.time -= current.length; return; }
            current = null;
            if (queue.Count > 0) Play(queue.Dequeue());
        }
    }
}
