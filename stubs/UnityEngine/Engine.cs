// Stand-in for Unity (UnityEngine): the frame loop and messages, time, input, screen, application and
// resources. Host is not Unity's: it is the little a host program needs to drive the stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(MonoBehaviour behaviour, IEnumerator routine, Func<bool> due)> routines = new List<(MonoBehaviour, IEnumerator, Func<bool>)>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        static float realtime;
        internal static string pendingLevel;

        /// <summary>Builds the scene of the named level; called by Load and by Application.LoadLevel.</summary>
        public static Action<string> SceneBuilder;
        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyList<GameObject> Objects => scene;

        /// <summary>One frame, in Unity's order; frameTime is the unscaled frame time.</summary>
        public static void Step(float frameTime)
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            realtime += frameTime;
            frame++;
            Input.BeginFrame();
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            // Contacts are checked once per frame here, not on Unity's fixed physics step, and
            // FixedUpdate and LateUpdate are never sent.
            Physics.Contacts();
            foreach (var b in Behaviours().Where(b => b.started)) Send(b, "Update");
            foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
                if (invokes.Remove(i)) Send(i.behaviour, i.method);
            foreach (var r in routines.Where(r => r.due()).ToList())
                if (routines.Remove(r) && r.behaviour) Resume(r.behaviour, r.routine);
            foreach (var b in Behaviours().Where(b => b.GetComponent<Camera>() != null)) Send(b, "OnPreCull");
            // OnGUI runs once per frame here, whereas Unity calls it several times per frame, once
            // for each GUI event such as layout and repaint.
            foreach (var b in Behaviours()) { GUI.origin = default; Send(b, "OnGUI"); }
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
                if (destroys.Remove(d)) Kill(d.obj);
            if (pendingLevel != null) Load(pendingLevel);
        }

        /// <summary>Empties the scene and builds the named level.</summary>
        public static void Load(string level)
        {
            foreach (var g in scene.ToArray()) if (g.transform.parent is null) Kill(g);
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            pendingLevel = null;
            Application.loadedLevelName = level;
            SceneBuilder?.Invoke(level);
        }

        /// <summary>A fresh start: empty scene, time zero, input released.</summary>
        public static void Reset()
        {
            Load("");
            Time.time = 0;
            Time.timeScale = 1;
            QuitRequested = false;
            Input.Reset();
        }

        public static Type FindType(string name) =>
            Type.GetType(name + ", Assembly-CSharp") ?? typeof(Component).Assembly.GetType("UnityEngine." + name);

        static List<MonoBehaviour> Behaviours() => scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        // Messages are found by name whatever their access; a destroyed behaviour gets none.
        internal static void Send(MonoBehaviour b, string message, object argument = null)
        {
            if (!b) return;
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal static void SendAll(GameObject g, string message, object argument)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Send(b, message, argument);
        }

        internal static void Awaken(Component c)
        {
            if (c is not MonoBehaviour b) return;
            // OnEnable is never sent here, though Unity calls it right after Awake.
            Send(b, "Awake");
            Send(b, "Main");
        }

        internal static void Resume(MonoBehaviour b, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext()) return;
            }
            catch (Exception e) { Console.Error.WriteLine(e); return; }
            float time = Time.time, real = realtime;
            int started = frame;
            // Any yielded value other than the two waits resumes on the next frame here, so a
            // yielded coroutine or WaitForEndOfFrame is not waited for as it is in Unity.
            routines.Add((b, routine, routine.Current switch
            {
                WaitForSeconds w => () => time + w.seconds <= Time.time,
                WaitForSecondsRealtime w => () => real + w.seconds <= realtime,
                _ => () => started < frame
            }));
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) destroys.Add((obj, Time.time + t));
        }

        static void Kill(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject g)
            {
                foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
                g.transform.Attach(null);
                scene.Remove(g);
                foreach (var c in g.components) c.destroyed = true;
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        // A copy of the whole hierarchy in the scene, public fields copied, then Awake and Main.
        internal static Object Instantiate(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var copy = Copy((GameObject)original, null);
            copy.name += "(Clone)";
            Awaken(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.Attach(parent);
            foreach (var c in original.components)
            {
                var n = c is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(c.GetType()));
                // Public fields are copied as they stand, so a reference to an object inside the
                // original still points at the original; Unity also copies serialized private
                // fields and redirects such references to the clone.
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) f.SetValue(n, f.GetValue(c));
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        static void Awaken(GameObject g)
        {
            foreach (var c in g.components.ToList()) Awaken(c);
            foreach (var child in g.transform.children.ToList()) Awaken(child.gameObject);
        }

        // A prefab file: name, tag, local position/rotation/scale, components with field values, children.
        internal static GameObject LoadPrefab(JsonElement e, Transform parent)
        {
            var g = new GameObject(e.GetProperty("name").GetString(), true);
            g.transform.Attach(parent);
            if (e.TryGetProperty("tag", out var tag)) g.tag = tag.GetString();
            if (e.TryGetProperty("position", out var p)) g.transform.localPosition = Vector(p);
            if (e.TryGetProperty("rotation", out var r)) { var v = Vector(r); g.transform.localRotation = Quaternion.Euler(v.x, v.y, v.z); }
            if (e.TryGetProperty("scale", out var s)) g.transform.localScale = Vector(s);
            if (e.TryGetProperty("components", out var components))
                foreach (var component in components.EnumerateObject())
                {
                    var type = FindType(component.Name);
                    var c = type == typeof(Transform) ? g.transform : g.Attach((Component)Activator.CreateInstance(type));
                    foreach (var field in component.Value.EnumerateObject())
                    {
                        var f = type.GetField(field.Name);
                        // An object named by a prefab is art that isn't here: a blank placeholder of its type.
                        f.SetValue(c, typeof(Object).IsAssignableFrom(f.FieldType)
                            ? Placeholder(f.FieldType, field.Value.GetString())
                            : field.Value.Deserialize(f.FieldType));
                    }
                }
            if (e.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray()) LoadPrefab(child, g.transform);
            return g;
        }

        static Object Placeholder(Type type, string name)
        {
            var o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }

        static Vector3 Vector(JsonElement e) => new Vector3(e[0].GetSingle(), e[1].GetSingle(), e[2].GetSingle());
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { Escape = 27, Menu = 319 }

    public static class Input
    {
        static bool held, wasHeld, down, up;
        static HashSet<KeyCode> released = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 ever reports here; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        // Fed by the host: the pointer in pixels from the bottom left, button 0, and keys released.
        public static void SetPointer(float x, float y) => mousePosition = new Vector3(x, y, 0);
        public static void SetButton(bool pressed) => held = pressed;
        public static void ReleaseKey(KeyCode key) => released.Add(key);

        internal static void BeginFrame()
        {
            down = held && !wasHeld;
            up = !held && wasHeld;
            wasHeld = held;
            keysUp = released;
            released = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            held = wasHeld = down = up = false;
            released.Clear();
            keysUp.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here and starting at 480 by 800, whereas Unity's Screen.width and height are
        /// read-only and report the real window.
        /// </summary>
        public static int width { get; set; } = 480;
        public static int height { get; set; } = 800;
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) => Host.pendingLevel = name;
        public static void Quit() => Host.QuitRequested = true;

        // From the machine's culture: "Japanese (Japan)" is Japanese; the invariant culture is Unknown.
        public static SystemLanguage systemLanguage =>
            Enum.TryParse<SystemLanguage>(CultureInfo.CurrentUICulture.EnglishName.Split(" (")[0], out var l) ? l : SystemLanguage.Unknown;
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        public static Object Load(string path) => Load(path, typeof(GameObject));
        public static Object Load(string path, Type type)
        {
            // The type is ignored and only a JSON prefab is read, whereas Unity returns only an
            // asset of the requested type.
            if (loaded.TryGetValue(path, out var g)) return g;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            using var json = JsonDocument.Parse(File.ReadAllText(file));
            return loaded[path] = Host.LoadPrefab(json.RootElement, null);
        }
        /// <summary>
        /// Does nothing here, whereas Unity unloads assets that nothing references and returns an
        /// operation to wait on.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) => Console.WriteLine($"DrawRay {start} {dir} {color}");
    }
}
