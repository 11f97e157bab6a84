// Stand-in for Unity's player loop: what the engine does between the game's scripts. The host program
// (the Player, the tests) builds the scene with it, feeds input and runs frames of fixed virtual time.
// Not Unity's code: written from what the game's scripts need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static bool creatingPrefab, loadingScene;
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        // every exception a message or coroutine threw, as Unity's console shows them
        public static readonly List<Exception> exceptions = new List<Exception>();

        public const float frameTime = 1f / 60f;

        // Empties the scene and the engine's state: a fresh start of the player.
        public static void Reset()
        {
            sceneObjects.Clear(); coroutines.Clear(); toDestroy.Clear(); prefabs.Clear(); exceptions.Clear();
            Time.time = 0;
            Input.Clear();
            PlayerPrefs.Reload();
            Resources.ClearCache();
            Random.InitState(Environment.TickCount);
        }

        // Objects made inside BeginScene/EndScene get Awake and OnEnable together at EndScene, as a loaded scene does.
        public static void BeginScene() { loadingScene = true; }

        public static void EndScene()
        {
            loadingScene = false;
            foreach (GameObject go in sceneObjects.ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList()) Awaken(c);
        }

        // Objects made inside BeginPrefab/EndPrefab are assets: not in the scene, no lifecycle; Instantiate clones them.
        public static void BeginPrefab() { creatingPrefab = true; }
        public static void EndPrefab() { creatingPrefab = false; }
        public static void RegisterPrefab(string path, GameObject prefab) { prefabs[path] = prefab; }

        public static IEnumerable<GameObject> AllObjects { get { return sceneObjects.Where(o => !o.destroyed); } }

        internal static void Awaken(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (loadingScene) return;
            foreach (Component c in go.components.ToList())
            {
                if (!(c is MonoBehaviour mb)) continue;
                if (active)
                {
                    if (!mb.awoken) Awaken(mb);
                    else if (mb.enabled) Call(mb, "OnEnable");
                }
                else
                {
                    if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                    mb.StopAllCoroutines(); // an inactive object's coroutines stop, as in Unity
                }
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelfFlag) ActiveChanged(child.gameObject, active);
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
            methodCache[(type, name)] = found;
            return found;
        }

        // calls a message by name; an exception is written out and the frame goes on
        internal static void Call(MonoBehaviour target, string name)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null) return;
            try
            {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        public static void Report(Exception e)
        {
            exceptions.Add(e);
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // runs a coroutine until its next yield
        internal static void Step(Coroutine c)
        {
            if (c.finished) return;
            try
            {
                if (!c.routine.MoveNext()) { c.finished = true; return; }
            }
            catch (Exception e) { c.finished = true; Report(e); return; }
            object yielded = c.routine.Current;
            c.waitingFor = null;
            if (yielded is WaitForSeconds wait) c.resumeAt = Time.time + wait.seconds;
            else if (yielded is IEnumerator nested) c.waitingFor = c.owner.StartCoroutine(nested);
            else c.resumeAt = Time.time;
        }

        // one frame of the player loop
        public static void Frame()
        {
            Time.deltaTime = frameTime;
            List<MonoBehaviour> behaviours = AllObjects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => !m.destroyed).ToList();
            foreach (MonoBehaviour mb in behaviours)
                if (!mb.started && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) { mb.started = true; Call(mb, "Start"); }
            // Only Start and Update are sent each frame; unlike Unity, FixedUpdate and LateUpdate
            // are never called.
            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "Update");

            Time.time += frameTime;
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.finished || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.finished = true; continue; }
                if (c.waitingFor != null ? c.waitingFor.finished : c.resumeAt <= Time.time - frameTime / 2) Step(c);
            }
            coroutines.RemoveAll(c => c.finished);

            foreach (Animator animator in AllObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Animator>()).ToList())
                animator.Advance(frameTime);

            DestroyPending();
            Input.EndFrame();
        }

        public static void RunSeconds(float seconds)
        {
            int frames = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>
        /// Neither here nor in DestroyObject is OnDestroy sent, only OnDisable, unlike Unity, which
        /// also sends OnDestroy to destroyed scripts whose object had been active.
        /// </summary>
        static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                List<Object> batch = toDestroy.ToList();
                toDestroy.Clear();
                foreach (Object obj in batch)
                {
                    if (obj.destroyed) continue;
                    if (obj is GameObject go) DestroyObject(go);
                    else if (obj is Component c)
                    {
                        if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                }
            }
        }

        static void DestroyObject(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) DestroyObject(child.gameObject);
            if (go.activeInHierarchy)
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
                    if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            go.transform.parent = null;
            sceneObjects.Remove(go);
        }

        // Instantiate: clones the objects and components; references inside the clone point at the clone
        internal static Object Clone(Object original, Vector3? position)
        {
            GameObject source = original is Component comp ? comp.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneObjects(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            copy.transform.localScale = source.transform.localScale;
            foreach (GameObject go in Descendants(copy))
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList()) Awaken(c);
            return map[original];
        }

        static IEnumerable<GameObject> Descendants(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject d in Descendants(child.gameObject)) yield return d;
        }

        static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool wasCreatingPrefab = creatingPrefab;
            creatingPrefab = false;
            bool wasLoading = loadingScene;
            loadingScene = true; // no lifecycle until the whole clone is wired
            GameObject copy = new GameObject(source.name + (parent == null ? "(Clone)" : ""));
            copy.tag = source.tag;
            copy.activeSelfFlag = source.activeSelfFlag;
            copy.transform.parent = parent;
            copy.transform.position = source.transform.position;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
                map[c] = copy.AddComponent(c.GetType());
            loadingScene = wasLoading;
            creatingPrefab = wasCreatingPrefab;
            foreach (Transform child in source.transform.children.ToList()) CloneObjects(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every declared field is copied, private and non-serialized ones too; apart from
            // Object arrays, which are copied and remapped, reference values such as lists stay
            // shared with the original, whereas Unity's Instantiate copies only serialized fields
            // and gives the clone its own copies of them.
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "awoken" || f.Name == "started") continue;
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    else if (value is Object[] array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array[i] != null && map.TryGetValue(array[i], out Object m)) copy.SetValue(m, i);
                        value = copy;
                    }
                    f.SetValue(to, value);
                }
        }
    }
}
