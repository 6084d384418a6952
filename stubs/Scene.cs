// Stand-in for the game engine's scenes, resources, camera, animator, 2D colliders, sprites and
// sounds (UnityEngine, UnityEngine.SceneManagement). Nothing is drawn or heard: each keeps the
// state that the scripts read.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>A registry that the example fills: path -> objects.</summary>
    public static class Resources
    {
        static readonly List<(string path, Object obj)> _items = new List<(string, Object)>();

        /// <summary>Registers an object under a path (prefabs are made in Engine.BuildPrefabs).</summary>
        public static T Add<T>(string path, T obj) where T : Object
        {
            obj.name = path.Substring(path.LastIndexOf('/') + 1);
            _items.Add((path, obj));
            return obj;
        }

        public static Object Load(string path)
        {
            foreach (var i in _items) if (i.path == path) return i.obj;
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            foreach (var i in _items)
                if (i.path == path)
                {
                    if (i.obj is T t) return t;
                    if (i.obj is GameObject go && go.GetComponent<T>() is T c) return c;
                }
            return null;
        }

        public static Object[] LoadAll(string path)
        {
            var list = new List<Object>();
            foreach (var i in _items) if (i.path.StartsWith(path + "/")) list.Add(i.obj);
            return list.ToArray();
        }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool allowSceneActivation = true;
        internal int scene;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 20f;

        public static Camera main
        {
            get { GameObject go = GameObject.FindWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
        }

        float UnitsPerPixel => orthographicSize * 2f / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;
        public float length => 1f;
        public bool IsName(string name) => state == name;
    }

    /// <summary>
    /// Keeps bool parameters; a trigger sets the state. The state is "Open" after IsOpen goes true (bool or
    /// trigger), "Close" after it goes false, else the name of the last trigger; every clip is 1 s.
    /// A state's clip can carry animation events, which are called on the scripts of this object
    /// when the state's time passes them; a looping clip fires them again each time round.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        List<(string state, float time, string method, object argument, bool loop)> _events = new List<(string, float, string, object, bool)>();
        string _state = "";
        float _time;
        bool _entered = true;
        int _entries;
        public float speed = 1f;

        public void SetBool(string name, bool value)
        {
            bool old = GetBool(name);
            _bools[name] = value;
            if (name == "IsOpen" && old != value) Enter(value ? "Open" : "Close");
        }
        public bool GetBool(string name) => _bools.TryGetValue(name, out bool v) && v;

        public void SetTrigger(string name)
        {
            if (name == "IsOpen") { _bools[name] = true; Enter("Open"); }
            else Enter(name);
        }
        /// <summary>The name of the current state, for the example and the tests.</summary>
        public string currentState => _state;

        /// <summary>
        /// Gives a state's clip an animation event: at a time of the clip (0..1) the method is called with
        /// the argument, if any; "" is the state an animator starts in. The example plays the engine's part
        /// with it.
        /// </summary>
        public void AddEvent(string state, float time, string method, object argument = null, bool loop = false)
        {
            _events.Add((state, time, method, argument, loop));
        }

        void Enter(string state) { _state = state; _time = 0; _entered = true; _entries++; }

        internal void Step(float dt)
        {
            float old = _entered ? -1 : _time;
            _time += dt * speed;
            _entered = false;
            int entries = _entries;
            foreach (var e in _events.ToArray())
            {
                if (e.state != _state) continue;
                for (float at = e.time + (e.loop && old > e.time ? (float)Math.Floor(old - e.time) : 0); at <= _time + 1e-4f; at += 1)
                {
                    if (at > old + 1e-4f) Fire(e.method, e.argument);
                    // An event that changes the state ends the old clip.
                    if (_entries != entries) return;
                    if (!e.loop) break;
                }
            }
        }

        void Fire(string method, object argument)
        {
            foreach (Component c in gameObject._components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb._destroyed) continue;
                System.Reflection.MethodInfo m = MonoBehaviour.Message(mb.GetType(), method);
                if (m == null) continue;
                System.Reflection.ParameterInfo[] ps = m.GetParameters();
                object arg = argument ?? (ps.Length == 1 && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null);
                mb.Send(method, new[] { arg });
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = _state, normalizedTime = _time };
        public bool IsInTransition(int layer) => false;

        internal override void OnCloned()
        {
            _bools = new Dictionary<string, bool>(_bools);
            _events = new List<(string, float, string, object, bool)>(_events);
        }
    }

    /// <summary>2D colliders are circles: a centre (position plus offset) and a radius.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public float radius = 0.5f;
        internal Vector2 Centre => (Vector2)transform.position + offset;
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
    }
    public class CircleCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    public class Sprite : Object
    {
        public Sprite(string name = "") { this.name = name; }
    }
    public class Material : Object { }
    public class Font : Object { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public float length = 1f;
        public AudioClip(string name = "") { this.name = name; }
    }

    /// <summary>Plays nothing; keeps what is playing and for how long, in scaled time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake;
        public float volume = 1f;
        float _start = -1, _pausedAt = -1;

        public void Play() { PlayDelayed(0); }
        public void PlayDelayed(float delay) { _start = Time.time + delay; _pausedAt = -1; }
        public void Stop() { _start = -1; }
        public void Pause() { if (isPlaying) _pausedAt = Time.time; }
        public void UnPause() { if (_pausedAt >= 0) { _start += Time.time - _pausedAt; _pausedAt = -1; } }
        public bool isPlaying =>
            _start >= 0 && _pausedAt < 0 && clip != null && Time.time >= _start && (loop || Time.time < _start + clip.length);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> _builders = new Dictionary<int, Action>();
        static readonly List<AsyncOperation> _async = new List<AsyncOperation>();
        static int _pending = -1;

        /// <summary>The build index of the loaded scene.</summary>
        public static int current { get; private set; } = -1;

        /// <summary>Registers the builder of a scene's objects under its build index.</summary>
        public static void AddScene(int buildIndex, Action builder) => _builders[buildIndex] = builder;

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int buildIndex) => _pending = buildIndex;

        public static AsyncOperation LoadSceneAsync(int buildIndex)
        {
            var op = new AsyncOperation { scene = buildIndex };
            _async.Add(op);
            return op;
        }

        internal static void RunPending(bool endOfFrame)
        {
            if (endOfFrame) foreach (AsyncOperation op in _async.ToArray())
            {
                if (op.progress < 0.9f) op.progress = Mathf.Min(0.9f, op.progress + 0.1f);
                else if (op.allowSceneActivation) { _async.Remove(op); op.progress = 1; _pending = op.scene; }
            }
            if (_pending < 0) return;
            int index = _pending;
            _pending = -1;
            _async.Clear();
            Engine.Unload();
            current = index;
            Engine.Build(_builders[index]);
        }
    }
}
