// Stand-in for the Unity engine (UnityEngine): the host's part. Host runs frames the way the
// player does (Start, Update, Invoke, coroutines, tweens, the IK pass, OnGUI, then end-of-frame
// destroys and level loads; Awake and OnEnable run as objects become active), and runs an
// Inspector item or Reset on request.
// Time, Application, Resources, PlayerPrefs, Debug, Random, Screen and GUI live here too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The build's level list, for loads by index.</summary>
        public static List<string> levels = new List<string>();

        /// <summary>The levels added to the loaded one, until the next whole load.</summary>
        public static List<string> additiveLevels = new List<string>();

        static List<GameObject> objects = new List<GameObject>();
        static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static List<Invocation> invokes = new List<Invocation>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        /// <summary>Run by Reset: the stand-ins built with the game put themselves back here.</summary>
        public static event Action onReset;

        /// <summary>Clears the scene, the clocks and the saved data, as a fresh start of the player.</summary>
        public static void Reset()
        {
            DG.Tweening.DOTween.Clear(false);
            foreach (GameObject go in Objects())
            {
                if (!go.destroyed && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            Time.Reset();
            Application.Reset();
            PlayerPrefs.DeleteAll();
            DarkTonic.MasterAudio.MasterAudio.Reset();
            if (onReset != null)
            {
                onReset();
            }
        }

        /// <summary>Runs count frames of dt seconds each.</summary>
        public static void Run(int count, float dt = 1f / 60f)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(dt);
            }
        }

        /// <summary>
        /// Of the messages sent every frame, only Start, Update, OnAnimatorIK and OnGUI reach
        /// scripts here; Unity's frame also sends FixedUpdate and LateUpdate.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour s in scripts)
            {
                if (s.isActiveAndEnabled && s.awoken && !s.started)
                {
                    s.started = true;
                    Call(s, "Start");
                }
            }
            foreach (MonoBehaviour s in scripts)
            {
                if (s.isActiveAndEnabled && s.started)
                {
                    Call(s, "Update");
                }
            }
            foreach (Invocation invoke in invokes.ToArray())
            {
                if (invoke.time <= Time.time)
                {
                    invokes.Remove(invoke);
                    if (!invoke.target.destroyed)
                    {
                        Call(invoke.target, invoke.method);
                    }
                }
            }
            // Any yielded value other than an AsyncOperation resumes the routine on the next
            // frame, so a WaitForSeconds or a yielded Coroutine waits a single frame here, whereas
            // Unity holds the routine for those seconds or until the other coroutine ends.
            foreach (Coroutine routine in coroutines.ToArray())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(routine);
                }
                else if (!(routine.wait is AsyncOperation) || ((AsyncOperation)routine.wait).isDone)
                {
                    Step(routine);
                }
            }
            DG.Tweening.DOTween.Tick(Time.deltaTime, Time.unscaledDeltaTime);
            foreach (GameObject go in Objects())
            {
                Animator animator = go.GetComponent<Animator>();
                if (animator == null || !animator.isActiveAndEnabled)
                {
                    continue;
                }
                animator.Advance(Time.deltaTime);
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour && ((MonoBehaviour)c).isActiveAndEnabled && ((MonoBehaviour)c).started)
                    {
                        Call(c, "OnAnimatorIK");
                    }
                }
            }
            // OnGUI runs once a frame here; Unity calls it once for each GUI event, so at least a
            // layout and a repaint pass every frame.
            foreach (MonoBehaviour s in Scripts())
            {
                if (s.isActiveAndEnabled && s.started)
                {
                    Call(s, "OnGUI");
                }
            }
            foreach (KeyValuePair<Object, float> entry in destroys.ToArray())
            {
                if (entry.Value <= Time.time)
                {
                    destroys.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
            Application.EndOfFrame();
        }

        /// <summary>Runs a component's [ContextMenu] item, as the Inspector does.</summary>
        public static void ContextMenu(Component component, string item)
        {
            for (Type t = component.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ContextMenu menu = (ContextMenu)Attribute.GetCustomAttribute(m, typeof(ContextMenu));
                    if (menu != null && menu.menuItem == item)
                    {
                        m.Invoke(component, null);
                        return;
                    }
                }
            }
            throw new ArgumentException("No context menu item " + item + " on " + component.GetType().Name);
        }

        /// <summary>The Inspector's Reset command.</summary>
        public static void InspectorReset(Component component)
        {
            Call(component, "Reset");
        }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static List<GameObject> Objects() { return new List<GameObject>(objects); }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> result = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour)
                    {
                        result.Add((MonoBehaviour)c);
                    }
                }
            }
            return result;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = found;
            }
            return found;
        }

        internal static void Call(Component target, string name)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null)
            {
                return;
            }
            // An exception from the called method leaves Frame with its own stack trace and ends
            // that frame; Unity logs such an exception and carries on with the other scripts.
            try
            {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>Awake, then OnEnable when enabled, once the object is active.</summary>
        internal static void Awaken(Component component)
        {
            MonoBehaviour script = component as MonoBehaviour;
            if (script == null || script.awoken)
            {
                return;
            }
            script.awoken = true;
            Call(script, "Awake");
            if (script.enabled && !script.destroyed && script.gameObject.activeInHierarchy)
            {
                Call(script, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (MonoBehaviour s in go.GetComponentsInChildren<MonoBehaviour>())
            {
                if (!s.awoken)
                {
                    Awaken(s);
                }
                else if (s.enabled)
                {
                    Call(s, "OnEnable");
                }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour s in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (s.awoken && s.enabled && !s.gameObject.activeInHierarchy)
                {
                    Call(s, "OnDisable");
                }
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component component = (Component)obj;
                Retire(component as MonoBehaviour);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            foreach (MonoBehaviour s in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Retire(s);
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            MarkDestroyed(go.transform);
        }

        /// <summary>OnDisable while active and enabled, then OnDestroy once it has awoken.</summary>
        static void Retire(MonoBehaviour script)
        {
            if (script == null || !script.awoken)
            {
                return;
            }
            if (script.enabled && script.gameObject.activeInHierarchy)
            {
                Call(script, "OnDisable");
            }
            Call(script, "OnDestroy");
        }

        static void MarkDestroyed(Transform t)
        {
            foreach (Transform child in t.children)
            {
                MarkDestroyed(child);
            }
            t.gameObject.destroyed = true;
            t.gameObject.components.ForEach(c => c.destroyed = true);
            objects.Remove(t.gameObject);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(new Invocation { target = target, method = method, time = Time.time + delay });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            if (coroutine.routine.MoveNext())
            {
                coroutine.wait = coroutine.routine.Current;
            }
            else
            {
                coroutines.Remove(coroutine);
            }
        }

        /// <summary>Removes every object of the old level but those kept with DontDestroyOnLoad.</summary>
        internal static void UnloadLevel()
        {
            foreach (GameObject go in Objects())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
    }

    /// <summary>A level load in progress; it advances a step each frame and loads the level when done.</summary>
    public class AsyncOperation
    {
        internal string level;
        public float progress;
        public bool isDone;
    }

    /// <summary>Clones a game object tree; references inside the tree point at the clones.</summary>
    static class Cloner
    {
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> made = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneTree(source, null, map, made);
            foreach (KeyValuePair<Component, Component> pair in made)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            clone.name = source.name + "(Clone)";
            if (clone.activeInHierarchy)
            {
                Host.Activate(clone);
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> made)
        {
            GameObject go = new GameObject(source.name, false, source.transform.GetType());
            go.layer = source.layer;
            if (!source.activeSelf)
            {
                go.SetActive(false);
            }
            map[source] = go;
            map[source.transform] = go.transform;
            made.Add(new KeyValuePair<Component, Component>(source.transform, go.transform));
            go.transform.parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(go.transform);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                go.components.Add(copy);
                map[c] = copy;
                made.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map, made);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Readonly fields pass this test and are copied, though Unity never serializes
                    // them, so its Instantiate leaves them as the constructor set them.
                    bool serialized = engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (!serialized || f.IsDefined(typeof(NonSerializedAttribute), false) || !Serializable(f.FieldType))
                    {
                        continue;
                    }
                    f.SetValue(to, Copy(f.GetValue(from), map));
                }
            }
        }

        /// <summary>Serialized arrays, lists and strings start empty, never null, as the Inspector makes them.</summary>
        internal static void InitSerialized(Component component)
        {
            for (Type t = component.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && f.GetValue(component) == null)
                    {
                        Type type = f.FieldType;
                        if (type == typeof(string))
                        {
                            f.SetValue(component, string.Empty);
                        }
                        else if (type.IsArray)
                        {
                            f.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                        }
                        else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                        {
                            f.SetValue(component, Activator.CreateInstance(type));
                        }
                    }
                }
            }
        }

        static bool Serializable(Type type)
        {
            if (type.IsArray)
            {
                return Serializable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serializable(type.GetGenericArguments()[0]);
            }
            // Any struct passes here; Unity serializes a custom struct only when it is marked
            // [Serializable].
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type));
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            if (value is Array)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(source.GetType().GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    copy.SetValue(Copy(source.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(Copy(item, map));
                }
                return list;
            }
            object result = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, result, map);
            return result;
        }
    }

    public static class Time
    {
        static float _timeScale = 1;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get { return _timeScale; } set { _timeScale = value; } }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            // deltaTime is not capped here; Unity limits it to Time.maximumDeltaTime, a third of a
            // second by default.
            deltaTime = dt * _timeScale;
            time += deltaTime;
            unscaledTime += dt;
            // This follows the frames' dt rather than the wall clock that Unity's
            // realtimeSinceStartup reads.
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0;
            _timeScale = 1;
        }
    }

    public static class Application
    {
        static string pendingLevel;
        static List<AsyncOperation> loading = new List<AsyncOperation>();

        static string loadedLevel;

        /// <summary>
        /// The last level loaded whole, before any load the build's first level; additive loads
        /// leave it as it is.
        /// </summary>
        public static string loadedLevelName
        {
            get { return loadedLevel ?? (Host.levels.Count > 0 ? Host.levels[0] : string.Empty); }
        }

        public static void LoadLevel(string name) { pendingLevel = name; }
        /// <summary>
        /// An additive load only adds the name to the list; Unity also builds that level's objects.
        /// </summary>
        public static void LoadLevelAdditive(string name) { Host.additiveLevels.Add(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Host.levels[index]); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation { level = name };
            loading.Add(operation);
            return operation;
        }

        internal static void EndOfFrame()
        {
            // Progress rises a fixed 0.3 at each frame end, giving 0.3, 0.6 and then 0.9, and the
            // fourth frame end completes the load; Unity's progress follows the actual loading
            // work.
            foreach (AsyncOperation operation in loading.ToArray())
            {
                if (operation.progress >= 0.9f)
                {
                    loading.Remove(operation);
                    pendingLevel = operation.level;
                    operation.progress = 1;
                    operation.isDone = true;
                }
                else
                {
                    operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
                }
            }
            // The old level's objects are removed and the name is recorded, but nothing of the new
            // level is built, whereas Unity creates the level's objects.
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                Host.UnloadLevel();
                Host.additiveLevels.Clear();
                loadedLevel = level;
            }
        }

        internal static void Reset()
        {
            pendingLevel = null;
            loading.Clear();
            Host.additiveLevels.Clear();
            loadedLevel = null;
        }
    }

    /// <summary>Reads the prefabs shipped under Resources/ beside the program, as JSON files.</summary>
    public static class Resources
    {
        static Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            GameObject prefab;
            if (!loaded.TryGetValue(path, out prefab))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file))
                {
                    return null;
                }
                prefab = Build(JsonDocument.Parse(File.ReadAllText(file)).RootElement);
                loaded[path] = prefab;
            }
            return prefab;
        }

        /// <summary>
        /// A prefab here is a single object with its components and no child objects, and only
        /// public fields are set, looked up by name; a Unity prefab keeps its whole hierarchy and
        /// its serialized private fields.
        /// </summary>
        static GameObject Build(JsonElement data)
        {
            GameObject go = new GameObject(data.GetProperty("name").GetString(), true);
            List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
            foreach (JsonElement entry in data.GetProperty("components").EnumerateArray())
            {
                Component component = go.AddComponent(FindType(entry.GetProperty("type").GetString()));
                JsonElement values;
                if (entry.TryGetProperty("fields", out values))
                {
                    fields.Add(new KeyValuePair<Component, JsonElement>(component, values));
                }
            }
            foreach (KeyValuePair<Component, JsonElement> pair in fields)
            {
                foreach (JsonProperty value in pair.Value.EnumerateObject())
                {
                    FieldInfo field = pair.Key.GetType().GetField(value.Name);
                    if (typeof(Component).IsAssignableFrom(field.FieldType))
                    {
                        // A component field names another component of the prefab by its type.
                        field.SetValue(pair.Key, go.GetComponent(field.FieldType));
                    }
                    else if (typeof(Object).IsAssignableFrom(field.FieldType))
                    {
                        // Any other asset is a blank placeholder of that type.
                        Object asset = (Object)Activator.CreateInstance(field.FieldType);
                        asset.name = value.Value.GetString();
                        field.SetValue(pair.Key, asset);
                    }
                    else
                    {
                        field.SetValue(pair.Key, JsonSerializer.Deserialize(value.Value.GetRawText(), field.FieldType));
                    }
                }
            }
            return go;
        }

        static Type FindType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(name);
                if (type != null)
                {
                    return type;
                }
            }
            throw new TypeLoadException(name);
        }
    }

    /// <summary>Saved data, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// The context object is ignored here; in Unity it is the object that the console entry
        /// selects.
        /// </summary>
        public static void Log(object message, Object context) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message, Object context) { Console.Error.WriteLine(message); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// NextDouble never returns 1, so max is never reached here; Unity's float Range includes
        /// max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }

        /// <summary>The max is left out.</summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here; Unity reports the real screen or window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    /// <summary>Immediate-mode drawing; nothing is rendered here.</summary>
    public static class GUI
    {
        public static int depth;
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture image) { }
    }
}
