// Stand-in for the game engine's player loop (UnityEngine): one frame per Engine.Step, with
// Awake, Start, Update, FixedUpdate, coroutines, 2D triggers, animators and deferred Destroy.
// Also the engine's Time, Application, Screen, Input and PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<Coroutine> _routines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> _destroys = new List<(Object, float)>();
        static readonly HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly List<Action> _nextFrame = new List<Action>();
        internal static bool _loading;

        /// <summary>Runs an action at the start of the next frame (a service's callback).</summary>
        internal static void NextFrame(Action a) => _nextFrame.Add(a);

        internal static void Register(GameObject go) => _objects.Add(go);

        internal static List<GameObject> SceneObjects()
        {
            _objects.RemoveAll(o => o._destroyed);
            return new List<GameObject>(_objects.FindAll(o => !o._asset));
        }

        /// <summary>Finds a scene object by name or by a path of names; inactive ones too if asked.</summary>
        public static GameObject Find(string path, bool includeInactive)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in SceneObjects())
            {
                if (!(includeInactive || go.activeInHierarchy) || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && (!path.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        internal static void AwakeComponent(Component c)
        {
            if (_loading || c.gameObject._asset || !(c is MonoBehaviour mb) || mb._awoken) return;
            mb._awoken = true;
            mb.Send("Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (_loading || go._asset) return;
            foreach (Component c in go._components.ToArray()) AwakeComponent(c);
            foreach (Transform t in go.transform._children.ToArray())
                if (t.gameObject._active) AwakeTree(t.gameObject);
        }

        /// <summary>Copies an object with its children and components, as Instantiate does.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original is Component oc)
            {
                GameObject copy = (GameObject)Clone(oc.gameObject, position, rotation);
                return copy._components[oc.gameObject._components.IndexOf(oc)];
            }
            if (!(original is GameObject src)) { Object o = original.CloneRaw(); o.name = original.name + "(Clone)"; return o; }

            var map = new Dictionary<object, object>();
            var made = new List<Component>();
            GameObject root = CopyTree(src, null, map, made);
            foreach (Component c in made) Remap(c, map);
            root.name = src.name + "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            if (root.activeInHierarchy) AwakeTree(root);
            return root;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> made)
        {
            var go = new GameObject(src.name) { tag = src.tag, _active = src._active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (parent != null) { go.transform.SetParent(parent, false); }
            foreach (Component c in src._components)
            {
                if (c is Transform || c._destroyed) continue;
                Component copy = c is MonoBehaviour && c.GetType().Assembly != typeof(Engine).Assembly ? CopyScript(c) : (Component)c.CloneRaw();
                copy.gameObject = go;
                copy.OnCloned();
                go._components.Add(copy);
                map[c] = copy;
                made.Add(copy);
            }
            foreach (Transform child in src.transform._children) CopyTree(child.gameObject, go.transform, map, made);
            return go;
        }

        // A script is made anew, as the engine does: its own fields start at their initial values,
        // and only the serialized ones (public or [SerializeField]) and the enabled flag are copied.
        static Component CopyScript(Component c)
        {
            var copy = (MonoBehaviour)Activator.CreateInstance(c.GetType(), true);
            copy.enabled = ((MonoBehaviour)c).enabled;
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
                        f.SetValue(copy, f.GetValue(c));
            return copy;
        }

        // References inside the copied tree point at the copies, as the engine does.
        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object && map.TryGetValue(v, out object m)) f.SetValue(c, m);
                    else if (v is Array a)
                    {
                        var copy = (Array)a.Clone();
                        if (!a.GetType().GetElementType().IsValueType)
                            for (int i = 0; i < copy.Length; i++)
                                if (copy.GetValue(i) != null && map.TryGetValue(copy.GetValue(i), out object e)) copy.SetValue(e, i);
                        f.SetValue(c, copy);
                    }
                }
        }

        internal static void Destroy(Object obj, float t)
        {
            if ((object)obj == null) return;
            _destroys.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj._destroyed) return;
            if (obj is GameObject go)
            {
                go._destroyed = true;
                foreach (Transform c in go.transform._children.ToArray()) DestroyNow(c.gameObject);
                foreach (Component c in go._components.ToArray()) DestroyNow(c);
                go.transform.parent?._children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { if (c.gameObject._destroyed) c._destroyed = true; else DestroyNow(c.gameObject); return; }
                c._destroyed = true;
                // Only OnDestroy is sent, and only to scripts that have woken. The engine also
                // sends OnDisable first to scripts that are enabled.
                if (c is MonoBehaviour mb && mb._awoken) mb.Send("OnDestroy");
                c.gameObject._components.Remove(c);
            }
            else obj._destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            _routines.Add(co);
            Advance(co);
            return co;
        }


        static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator e = co.stack.Peek();
                if (!e.MoveNext()) { co.stack.Pop(); continue; }
                object y = e.Current;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                else if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
                else if (y is Coroutine other) co.waitFor = other;
                else co.resumeAt = Time.time;
                return;
            }
            co.done = true;
            _routines.Remove(co);
        }

        static bool Alive(Component c) => c != null && c.gameObject.activeInHierarchy && !c.gameObject._asset;

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            SceneManager.RunPending(false);
            foreach (Action a in _nextFrame.ToArray()) { _nextFrame.Remove(a); a(); }
            // Every frame advances time by a fixed 0.02 seconds scaled by timeScale, so deltaTime
            // never varies here. The engine instead follows the real frame time.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            var scripts = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go._components) if (c is MonoBehaviour mb) scripts.Add(mb);

            foreach (MonoBehaviour mb in scripts)
                if (!mb._started && mb.enabled && Alive(mb) && !mb._destroyed)
                {
                    mb._started = true;
                    if (mb.Send("Start") is IEnumerator e) mb.StartCoroutine(e);
                }
            foreach (MonoBehaviour mb in scripts)
                if (mb._started && mb.enabled && Alive(mb) && !mb._destroyed) mb.Send("Update");
            // FixedUpdate runs once per frame, after Update. The engine runs it before Update on
            // its own fixed step, as many times as that step fits into the frame, which may be
            // none.
            foreach (MonoBehaviour mb in scripts)
                if (mb._started && mb.enabled && Alive(mb) && !mb._destroyed) mb.Send("FixedUpdate");

            foreach (Coroutine co in _routines.ToArray())
            {
                if (co.done) continue;
                if (!Alive(co.owner) || co.owner._destroyed) { _routines.Remove(co); continue; }
                if (co.waitFor != null) { if (!co.waitFor.done) continue; co.waitFor = null; }
                else if (co.yieldFrame == Time.frameCount || Time.time < co.resumeAt) continue;
                Advance(co);
            }

            Triggers();

            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go._components) if (c is Animator a && a.enabled) a.Step(Time.deltaTime);

            foreach (var d in _destroys.ToArray())
                if (d.at <= Time.time) { _destroys.Remove(d); DestroyNow(d.obj); }

            Input.EndFrame();
            SceneManager.RunPending(true);
        }

        static void Triggers()
        {
            var colliders = new List<Collider2D>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go._components) if (c is Collider2D col && col.enabled && Started(go)) colliders.Add(col);

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
                    // Overlap is tested as two circles: the centre distance against the sum of the
                    // radii, whatever the collider's shape. No Rigidbody2D is needed here, and
                    // OnTriggerStay2D is never sent. The engine tests the real shapes and sends
                    // trigger messages only when one side has a Rigidbody2D.
                    if (Vector2.Distance(a.Centre, b.Centre) < a.WorldRadius + b.WorldRadius) now.Add((a, b));
                }
            foreach (var p in now)
                if (!_touching.Contains(p)) { Message(p.Item1, p.Item2, "OnTriggerEnter2D"); Message(p.Item2, p.Item1, "OnTriggerEnter2D"); }
            foreach (var p in _touching)
                if (!now.Contains(p) && !p.Item1._destroyed && !p.Item2._destroyed)
                { Message(p.Item1, p.Item2, "OnTriggerExit2D"); Message(p.Item2, p.Item1, "OnTriggerExit2D"); }
            _touching.Clear();
            _touching.UnionWith(now);
        }

        // An object takes part in physics once its scripts have run Start, as in the engine.
        static bool Started(GameObject go) => go._components.TrueForAll(c => !(c is MonoBehaviour mb) || mb._started || !mb.enabled);

        static void Message(Collider2D self, Collider2D other, string message)
        {
            if (self._destroyed || self.gameObject._destroyed) return;
            foreach (Component c in self.gameObject._components.ToArray())
                if (c is MonoBehaviour mb && !mb._destroyed) mb.Send(message, other);
        }

        /// <summary>Destroys every scene object but those kept across loads (scene unload).</summary>
        internal static void Unload()
        {
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && !go._keep) DestroyNow(go);
            _destroys.RemoveAll(d => d.obj._destroyed);
            _routines.RemoveAll(c => c.owner._destroyed);
            _touching.Clear();
        }

        /// <summary>Builds a scene: objects are made first, then every script wakes, as at a scene load.</summary>
        internal static void Build(Action builder)
        {
            _loading = true;
            try { builder(); }
            finally { _loading = false; }
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && go.activeInHierarchy) AwakeTree(go);
        }

        /// <summary>Makes prefabs: every object made by the action is an asset, outside the scene, and does not wake.</summary>
        public static void BuildPrefabs(Action build)
        {
            int first = _objects.Count;
            _loading = true;
            try { build(); }
            finally { _loading = false; }
            for (int i = first; i < _objects.Count; i++) _objects[i]._asset = true;
        }

        /// <summary>Sends OnApplicationPause to every script, as the engine does when the app goes to the background.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go._components.ToArray()) if (c is MonoBehaviour mb) mb.Send("OnApplicationPause", paused);
        }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float time;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    public enum SystemLanguage { English, Chinese, ChineseSimplified, ChineseTraditional }
    public enum RuntimePlatform { WindowsPlayer, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>
        /// Language and platform are fixed values here, where the engine reports the device's own.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Only logs the address; the engine would open it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("[OpenURL] " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size, where the engine reports the real screen or window.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        static bool _down, _up, _held;
        static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

        /// <summary>Sets the pointer for this frame: pressed, held or released at a screen position.</summary>
        public static void SetMouse(Vector2 position, bool pressed)
        {
            mousePosition = position;
            if (pressed && !_held) _down = true;
            if (!pressed && _held) _up = true;
            _held = pressed;
        }
        public static void PressKey(KeyCode key) => _keys.Add(key);

        /// <summary>
        /// Only the left button (0) is tracked, so buttons 1 and 2 always read false here, unlike
        /// the engine.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && _down;
        public static bool GetMouseButtonUp(int button) => button == 0 && _up;
        public static bool GetKeyDown(KeyCode key) => _keys.Contains(key);

        internal static void EndFrame() { _down = _up = false; _keys.Clear(); }
    }

    /// <summary>Kept in memory; Save writes them to the file that the example names, as the engine keeps them on the device.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _prefs = new Dictionary<string, object>();
        static string _file;
        public static int GetInt(string key, int defaultValue = 0) => _prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => _prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => _prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => _prefs[key] = value;
        public static void DeleteAll() => _prefs.Clear();

        /// <summary>Keeps the saved data in this file: loads it when it exists, and Save writes to it.</summary>
        public static void UseFile(string file)
        {
            _file = file;
            if (!System.IO.File.Exists(file)) return;
            var saved = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, System.Text.Json.JsonElement>>(System.IO.File.ReadAllText(file));
            foreach (var p in saved)
                _prefs[p.Key] = p.Value.ValueKind == System.Text.Json.JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
        }

        public static void Save()
        {
            if (_file != null) System.IO.File.WriteAllText(_file, System.Text.Json.JsonSerializer.Serialize(_prefs));
        }
    }
}
