// Stand-in for the game engine's rendering, animation, effect and sound components (UnityEngine): Animator, Animation,
// ParticleSystem, AudioSource, Renderer, Material, Camera, TextMesh, RenderSettings, Handheld, art placeholders and
// inspector attributes. They keep what is set on them; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // ---- Animator (state machine stand-in) ----

    // The state a layer is in. normalizedTime counts state lengths played since the state was entered.
    public struct AnimatorStateInfo
    {
        public string name;
        public float normalizedTime;
        public float length;
        public float speed;
        public bool IsName(string stateName) => name != null && (name == stateName || name.EndsWith("." + stateName));
    }

    // Scripts attached to an animator's controller (created in code here: Animator.AddBehaviour).
    // OnStateEnter/OnStateExit are called when the stand-in animator changes state.
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // No controller graph: parameters are kept as set. Play/CrossFade enter a state by name; SetTrigger also enters
    // the state named after the trigger without a "Trigger" suffix ("JumpTrigger" -> "Jump"). Time in a state
    // follows Time.time times speed; a state lasts stateLengths[name] seconds (default defaultStateLength).
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly HashSet<string> triggers = new HashSet<string>();
        public List<string> triggerHistory = new List<string>();
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        int behavioursOwner;    // instance id of the animator the behaviours belong to; a clone copies them
        public Dictionary<string, float> stateLengths = new Dictionary<string, float>();
        public float defaultStateLength = 1f;

        string state = "Entry";
        float played;           // seconds of state played before segmentStart, already scaled by speed
        float segmentStart;
        float spd = 1f;

        public float speed
        {
            get { return spd; }
            set { played = StateSeconds(); segmentStart = Time.time; spd = value; }
        }
        public string currentStateName => state;

        float StateSeconds() => played + (Time.time - segmentStart) * spd;
        float LengthOf(string s) { float l; return stateLengths.TryGetValue(s, out l) && l > 0f ? l : defaultStateLength; }

        public void SetFloat(string n, float v) { floats[n] = v; }
        public float GetFloat(string n) { float v; return floats.TryGetValue(n, out v) ? v : 0f; }
        public void SetBool(string n, bool v) { bools[n] = v; }
        public bool GetBool(string n) { bool v; return bools.TryGetValue(n, out v) ? v : triggers.Contains(n); }
        public void SetInteger(string n, int v) { ints[n] = v; }
        public int GetInteger(string n) { int v; return ints.TryGetValue(n, out v) ? v : 0; }
        public void SetTrigger(string n)
        {
            triggers.Add(n);
            triggerHistory.Add(n);
            // Unlike Unity, where a trigger only sets a parameter and the controller's transitions
            // decide the state, this stub also jumps straight to a state named after the trigger,
            // with a "Trigger" suffix removed ("JumpTrigger" plays "Jump").
            Play(n.EndsWith("Trigger") && n.Length > 7 ? n.Substring(0, n.Length - 7) : n);
        }
        public void ResetTrigger(string n) { triggers.Remove(n); }
        public bool IsTriggerSet(string n) => triggers.Contains(n);

        public void Play(string stateName) { Play(stateName, 0, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        /// <summary>
        /// The layer argument is ignored: state, exit and enter callbacks all use layer 0, whereas
        /// Unity plays the state on the given layer.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            AnimatorStateInfo old = GetCurrentAnimatorStateInfo(0);
            state = stateName;
            played = normalizedTime * LengthOf(stateName);
            segmentStart = Time.time;
            AnimatorStateInfo now = GetCurrentAnimatorStateInfo(0);
            OwnBehaviours();
            foreach (var b in behaviours.ToArray()) if (b != null) b.OnStateExit(this, old, 0);
            foreach (var b in behaviours.ToArray()) if (b != null) b.OnStateEnter(this, now, 0);
        }
        /// <summary>
        /// transitionDuration is ignored and the state is entered at once from its start; Unity
        /// blends over that duration.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName, 0, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer, 0f); }

        /// <summary>
        /// layerIndex is ignored; every layer reports the one shared state, unlike Unity's
        /// per-layer state info.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float len = LengthOf(state);
            return new AnimatorStateInfo { name = state, length = len, speed = spd, normalizedTime = StateSeconds() / len };
        }

        // A cloned animator gets its own copies of the behaviours, as the engine gives each animator its own.
        void OwnBehaviours()
        {
            if (behavioursOwner == GetInstanceID()) return;
            if (behavioursOwner != 0)
                for (int i = 0; i < behaviours.Count; i++)
                    if (behaviours[i] != null) behaviours[i] = (StateMachineBehaviour)behaviours[i].CopyBare();
            behavioursOwner = GetInstanceID();
        }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            OwnBehaviours();
            var list = new List<T>();
            foreach (var b in behaviours) if (b is T t) list.Add(t);
            return list.ToArray();
        }
        public T AddBehaviour<T>() where T : StateMachineBehaviour, new()
        {
            OwnBehaviours();
            T b = new T();
            behaviours.Add(b);
            return b;
        }
    }

    // ---- Legacy Animation ----

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    // Plays its clip (or a named clip) until Stop; clips count as looping.
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        string playingName;
        bool playing;
        public int playCount;

        public bool isPlaying => playing;
        public bool IsPlaying(string n) => playing && playingName == n;
        public string playingClipName => playing ? playingName : null;

        public bool Play() { return Play(clip != null ? clip.name : "default"); }
        /// <summary>
        /// Always returns true and marks the name as playing, even when no clip has that name;
        /// Unity returns false when the clip cannot be played. Clips never stop on their own here,
        /// while Unity stops non-looping clips at their end.
        /// </summary>
        public bool Play(string n) { playing = true; playingName = n; playCount++; return true; }
        public void Stop() { playing = false; playingName = null; }
        public void Stop(string n) { if (playingName == n) Stop(); }
    }

    // ---- ParticleSystem ----

    // Play/Stop/Clear with children as the engine does. A looping system plays until stopped; a non-looping one
    // stops `duration` seconds after Play. playOnAwake starts it whenever its object is switched on.
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5f;
        public bool playOnAwake = true;
        bool playing;
        float startTime;
        public int playCount, clearCount;

        public bool isPlaying => playing && (loop || Time.time - startTime < duration);
        public bool isStopped => !isPlaying;

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (var ps in Family(withChildren)) { ps.playing = true; ps.startTime = Time.time; ps.playCount++; }
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (var ps in Family(withChildren)) ps.playing = false; }
        public void Clear() { Clear(true); }
        /// <summary>
        /// Clear only counts calls; Unity removes the live particles.
        /// </summary>
        public void Clear(bool withChildren) { foreach (var ps in Family(withChildren)) ps.clearCount++; }

        IEnumerable<ParticleSystem> Family(bool withChildren)
        {
            if (!withChildren) return new[] { this };
            var list = new List<ParticleSystem>(GetComponentsInChildren<ParticleSystem>(true));
            if (!list.Contains(this)) list.Insert(0, this);
            return list;
        }

        void OnEnable() { if (playOnAwake) { playing = true; startTime = Time.time; playCount++; } }
        void OnDisable() { playing = false; }
    }

    // ---- Sound ----

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, mute, playOnAwake = true;
        bool playing, paused;
        float startTime;
        public List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying => playing && !paused && (loop || clip == null || clip.length <= 0f || Time.time - startTime < clip.length);
        public void Play() { playing = true; paused = false; startTime = Time.time; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
        public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
        /// <summary>
        /// volumeScale is ignored; the clip is only recorded. Unity scales the one-shot's volume by
        /// it.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add(c); }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    // ---- Art placeholders ----

    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new shader with the given name, while Unity returns null when no shader
        /// of that name exists.
        /// </summary>
        public static Shader Find(string n) { return new Shader { name = n }; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int w, int h) { width = w; height = h; }
    }

    public class Sprite : Object
    {
        public Rect rect;
        public Texture2D texture;
    }

    // Properties are kept by name. The copy constructor copies them all, as the engine's does.
    public class Material : Object
    {
        public Shader shader;
        public int renderQueue = 2000;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material() { }
        public Material(Shader s) { shader = s; }
        public Material(Material m)
        {
            name = m.name; shader = m.shader; renderQueue = m.renderQueue;
            foreach (var kv in m.floats) floats[kv.Key] = kv.Value;
            foreach (var kv in m.vectors) vectors[kv.Key] = kv.Value;
            foreach (var kv in m.colors) colors[kv.Key] = kv.Value;
            foreach (var kv in m.textures) textures[kv.Key] = kv.Value;
            foreach (var kv in m.offsets) offsets[kv.Key] = kv.Value;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        /// <summary>
        /// True only for names that have been set on this material (texture offsets not included);
        /// Unity answers from the shader's declared properties whether or not they were set.
        /// </summary>
        public bool HasProperty(string n) => floats.ContainsKey(n) || vectors.ContainsKey(n) || colors.ContainsKey(n) || textures.ContainsKey(n);
        public void SetFloat(string n, float v) { floats[n] = v; }
        public float GetFloat(string n) { float v; return floats.TryGetValue(n, out v) ? v : 0f; }
        public void SetInt(string n, int v) { floats[n] = v; }
        public int GetInt(string n) => (int)GetFloat(n);
        public void SetVector(string n, Vector4 v) { vectors[n] = v; }
        public Vector4 GetVector(string n) { Vector4 v; return vectors.TryGetValue(n, out v) ? v : Vector4.zero; }
        public void SetColor(string n, Color c) { colors[n] = c; }
        public Color GetColor(string n) { Color c; return colors.TryGetValue(n, out c) ? c : Color.white; }
        public void SetTexture(string n, Texture t) { textures[n] = t; }
        public Texture GetTexture(string n) { Texture t; return textures.TryGetValue(n, out t) ? t : null; }
        public void SetTextureOffset(string n, Vector2 o) { offsets[n] = o; }
        public Vector2 GetTextureOffset(string n) { Vector2 o; return offsets.TryGetValue(n, out o) ? o : Vector2.zero; }
    }

    // ---- Renderers ----

    // sharedMaterial is the material as assigned; reading `material` makes this renderer its own copy
    // ("<name> (Instance)") the first time, as the engine does. Setting `material` assigns it as is.
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        int copyOwner;          // instance id of the renderer whose own copies `mats` are (a clone shares them until it reads)
        bool ownCopy { get { return copyOwner != 0 && copyOwner == GetInstanceID(); } set { copyOwner = value ? GetInstanceID() : 0; } }
        bool isEnabled = true;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public int sortingLayerID;

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { SetFirst(value); ownCopy = false; }
        }
        public Material[] sharedMaterials
        {
            get { return (Material[])mats.Clone(); }
            set { mats = value != null ? (Material[])value.Clone() : new Material[0]; ownCopy = false; }
        }
        public Material material
        {
            get
            {
                if (mats.Length == 0 || mats[0] == null) return null;
                if (!ownCopy) { mats[0] = Instanced(mats[0]); ownCopy = true; }
                return mats[0];
            }
            set { SetFirst(value); ownCopy = true; }
        }
        public Material[] materials
        {
            get
            {
                if (!ownCopy)
                {
                    for (int i = 0; i < mats.Length; i++)
                        if (mats[i] != null) mats[i] = Instanced(mats[i]);
                    ownCopy = true;
                }
                return (Material[])mats.Clone();
            }
            set { mats = value != null ? (Material[])value.Clone() : new Material[0]; ownCopy = true; }
        }
        static Material Instanced(Material m) =>
            new Material(m) { name = m.name.EndsWith(" (Instance)") ? m.name : m.name + " (Instance)" };
        void SetFirst(Material m)
        {
            if (mats.Length == 0) mats = new Material[1];
            mats[0] = m;
        }

        // World box of a unit cube at the transform, scaled by its lossy scale.
        public Bounds bounds => new Bounds(transform.position, Vector3Abs(transform.lossyScale));
        static Vector3 Vector3Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    // ---- Text ----

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
        public float characterSize = 1f;
    }

    // ---- Camera ----

    // Projection for WorldToScreenPoint/ScreenToWorldPoint: the camera's transform, field of view or orthographic
    // size, and a pixel size (pixelWidth x pixelHeight). Screen z is the depth along the view direction.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public int cullingMask = -1;
        public float depth;
        public Color backgroundColor = Color.black;
        /// <summary>
        /// Fixed fields here, defaulting to 1280 by 720; in Unity these come from the screen or
        /// render target.
        /// </summary>
        public int pixelWidth = 1280, pixelHeight = 720;

        public float aspect => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (var c in Object.FindObjectsOfType<Camera>())
                    if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float hw, hh;
            if (orthographic) { hh = orthographicSize; hw = hh * aspect; }
            else
            {
                float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                float z = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
                hh = z * t; hw = hh * aspect;
            }
            return new Vector3((p.x / hw + 1f) * 0.5f * pixelWidth, (p.y / hh + 1f) * 0.5f * pixelHeight, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float nx = screen.x / pixelWidth * 2f - 1f, ny = screen.y / pixelHeight * 2f - 1f;
            float hw, hh;
            if (orthographic) { hh = orthographicSize; hw = hh * aspect; }
            else { hh = screen.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); hw = hh * aspect; }
            return transform.position + transform.rotation * new Vector3(nx * hw, ny * hh, screen.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            Vector3 s = WorldToScreenPoint(world);
            return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        }

        public Ray ScreenPointToRay(Vector3 screen)
        {
            if (orthographic)
            {
                Vector3 o = ScreenToWorldPoint(new Vector3(screen.x, screen.y, nearClipPlane));
                return new Ray(o, transform.rotation * Vector3.forward);
            }
            // In perspective mode the ray starts at the camera position, while Unity's ray starts
            // on the near clip plane.
            Vector3 near = ScreenToWorldPoint(new Vector3(screen.x, screen.y, nearClipPlane));
            return new Ray(transform.position, near - transform.position);
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    // ---- Global render state and device ----

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity = 0.01f;
        public static float fogStartDistance = 0f, fogEndDistance = 300f;
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public static class Handheld
    {
        public static int vibrateCount;
        /// <summary>
        /// Only counts calls; nothing vibrates, unlike Unity on a device.
        /// </summary>
        public static void Vibrate() { vibrateCount++; }
    }

    // ---- Inspector attributes (no effect here) ----

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    // Names the component types the engine adds along with this one.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t0, Type t1) { m_Type0 = t0; m_Type1 = t1; }
        public RequireComponent(Type t0, Type t1, Type t2) { m_Type0 = t0; m_Type1 = t1; m_Type2 = t2; }
    }
}
