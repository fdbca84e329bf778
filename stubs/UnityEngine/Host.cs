// Stand-in for the Unity engine: the host side. Opens scenes built in code, runs the player loop
// (Awake, Start, FixedUpdate, Update, invokes, coroutines, destruction) and delivers taps and contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public const float FixedStep = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object target, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<MonoBehaviour> waking = new List<MonoBehaviour>();
        static readonly List<Action> later = new List<Action>();
        static bool loading;
        static string sceneToLoad;

        internal static string ActiveScene = "";

        /// <summary>Every object of the open scenes, active or not, for the host to look up.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects; } }

        /// <summary>Gives the code that builds a scene's objects, as the editor would have saved them.</summary>
        public static void Scene(string name, Action build) { scenes[name] = build; }

        /// <summary>Unloads the open scene (objects kept by DontDestroyOnLoad stay), builds the named one and wakes it;
        /// what is destroyed while it loads is gone before its first frame.</summary>
        public static void Open(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("No scene named " + name);
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.persistent).ToList()) DestroyNow(go);
            ActiveScene = name;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (MonoBehaviour b in waking.ToList()) Wake(b);
            waking.Clear();
            FlushDestroyed(Time.time);
        }

        /// <summary>Ends every object, kept ones too, and clears the stored prefs, time and input, as a new launch.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            later.Clear();
            sceneToLoad = null;
            ActiveScene = "";
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Input.acceleration = Vector3.zero;
            EventSystem.current = new EventSystem();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
        }

        /// <summary>Runs n frames of the player loop, each one fixed step long.</summary>
        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        static void Frame()
        {
            Time.frameCount++;
            StartPending();
            // Exactly one FixedUpdate runs per frame while timeScale is above zero, unlike Unity,
            // which paces fixed steps by scaled time. At timeScale 0.5, each frame here still
            // gives FixedUpdate with deltaTime 0.02, while Update gets 0.01.
            if (Time.timeScale > 0)
            {
                Time.deltaTime = FixedStep;
                // Bodies move by velocity alone, with no gravity, forces or contacts, and they
                // move before FixedUpdate, whereas Unity runs FixedUpdate first and then
                // simulates.
                foreach (Rigidbody body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                {
                    body.transform.position += body.velocity * FixedStep;
                }
                foreach (MonoBehaviour b in Live().Where(b => b.started).ToList()) Call(b, "FixedUpdate");
            }
            Time.deltaTime = FixedStep * Time.timeScale;
            Time.time += Time.deltaTime;
            // No LateUpdate, OnEnable or OnDisable message is ever sent here, unlike Unity.
            foreach (MonoBehaviour b in Live().Where(b => b.started).ToList()) Call(b, "Update");
            RunInvokes();
            foreach (Coroutine r in routines.ToList())
            {
                if (r.frame < Time.frameCount && r.resumeAt <= Time.time && !(r.routine.Current is Coroutine inner && routines.Contains(inner))) Step(r);
            }
            FlushDestroyed(Time.time);
            if (sceneToLoad != null)
            {
                string next = sceneToLoad;
                sceneToLoad = null;
                Open(next);
            }
        }

        // Start runs before a behaviour's first update, and before a tap or contact reaches it; so does
        // what a service stand-in left for later.
        static void StartPending()
        {
            foreach (Action action in later.ToList())
            {
                later.Remove(action);
                action();
            }
            foreach (MonoBehaviour b in Live().Where(b => b.awoken && !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            behaviours.RemoveAll(b => b.destroyed);
            return behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy);
        }

        internal static void LoadScene(string name) { sceneToLoad = name; }

        /// <summary>What a service stand-in does before the next frame or input, such as the player closing an ad.</summary>
        internal static void Later(Action action) { later.Add(action); }

        /// <summary>A tap on a button: it becomes the selected object and its onClick runs, if it is active and interactable.</summary>
        public static bool Click(GameObject button)
        {
            StartPending();
            Button b = button ? button.GetComponent<Button>() : null;
            if (b == null || !button.activeInHierarchy || !b.interactable) return false;
            EventSystem.current.SetSelectedGameObject(button);
            try { b.onClick.Invoke(); }
            catch (Exception e) { Report(e); }
            return true;
        }

        /// <summary>The player types into an input field: its text becomes the given one.</summary>
        public static void Type(InputField field, string text)
        {
            StartPending();
            field.text = text;
        }

        /// <summary>The body enters a trigger: each of its active colliders and the trigger get OnTriggerEnter.</summary>
        public static void Touch(GameObject body, GameObject trigger)
        {
            StartPending();
            // No Rigidbody is needed and the trigger setting is not checked here, whereas Unity
            // raises trigger messages only for a trigger collider with a Rigidbody on one side.
            Collider other = trigger.GetComponent<Collider>();
            foreach (Collider own in Colliders(body))
            {
                own.gameObject.SendMessage("OnTriggerEnter", other);
                trigger.SendMessage("OnTriggerEnter", own);
            }
        }

        /// <summary>The body runs into another at a relative speed in metres per second; both get OnCollisionEnter.</summary>
        public static void Hit(GameObject body, GameObject other, float speed)
        {
            StartPending();
            Collider own = body.GetComponent<Collider>(), theirs = other.GetComponent<Collider>();
            Vector3 velocity = body.transform.forward * speed;
            body.SendMessage("OnCollisionEnter", new Collision(other, velocity, new ContactPoint(own, theirs)));
            other.SendMessage("OnCollisionEnter", new Collision(body, velocity, new ContactPoint(theirs, own)));
        }

        static IEnumerable<Collider> Colliders(GameObject go)
        {
            if (!go.activeInHierarchy) return Enumerable.Empty<Collider>();
            return go.components.OfType<Collider>().Concat(go.transform.children.SelectMany(c => Colliders(c.gameObject))).ToList();
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
            }
            return methods[(type, name)] = found;
        }

        static void Call(MonoBehaviour b, string name)
        {
            if (b.destroyed) return;
            MethodInfo method = Method(b.GetType(), name);
            if (method == null) return;
            // A message method that returns IEnumerator is only created here and never stepped,
            // unlike Unity, which runs an IEnumerator Start as a coroutine.
            try { method.Invoke(b, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        internal static void Added(Component component)
        {
            if (!(component is MonoBehaviour b)) return;
            behaviours.Add(b);
            if (loading) waking.Add(b);
            else if (b.gameObject.activeInHierarchy) Wake(b);
        }

        internal static void Awaken(GameObject go)
        {
            if (loading) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf) Awaken(child.gameObject);
            }
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try { copy = CloneTree(source, map); }
            finally { loading = wasLoading; }
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
            foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
            {
                waking.Remove(b);
                if (loading) waking.Add(b);
            }
            if (!loading && copy.activeInHierarchy) Awaken(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rect) ((RectTransform)copy.transform).anchoredPosition = rect.anchoredPosition;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component clone = c.CopyTo(copy);
                copy.components.Add(clone);
                map[c] = clone;
                Added(clone);
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        // References inside the copied tree point at the copies, as Unity's Instantiate does.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    // Only fields holding an Object or an Object[] are redirected, and private
                    // fields count too. References held in lists or nested classes still point at
                    // the original, unlike Unity's Instantiate.
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy[i] is Object e && map.TryGetValue(e, out Object m)) copy[i] = m;
                        }
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        internal static void Destroy(Object target, float t)
        {
            if (target) doomed.Add((target, Time.time + t));
        }

        static void FlushDestroyed(float now)
        {
            foreach (var d in doomed.Where(d => d.at <= now).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.target);
            }
        }

        /// <summary>
        /// OnDestroy is never sent to a destroyed behaviour, unlike Unity.
        /// </summary>
        static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                foreach (Component c in go.components) c.destroyed = true;
                objects.Remove(go);
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            target.destroyed = true;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine(owner, routine);
            routines.Add(r);
            Step(r);
            return r;
        }

        static void Step(Coroutine r)
        {
            if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
            {
                routines.Remove(r);
                return;
            }
            bool more;
            try { more = r.routine.MoveNext(); }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = Time.frameCount;
            // Only WaitForSeconds and a running nested Coroutine delay the routine. Any other
            // yielded value, such as WaitForEndOfFrame, waits one frame, while Unity resumes that
            // one at the end of the same frame.
            r.resumeAt = r.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        internal static void StopRoutines(MonoBehaviour owner) { routines.RemoveAll(r => r.owner == (object)owner); }

        internal static void Schedule(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add((owner, method, Time.time + time, rate));
        }

        static void RunInvokes()
        {
            foreach (var due in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.owner.destroyed) continue;
                if (due.rate > 0) invokes.Add((due.owner, due.method, due.at + due.rate, due.rate));
                Call(due.owner, due.method);
            }
        }
    }

    /// <summary>
    /// Only these four values exist, whereas Unity's Time also gives fixedDeltaTime,
    /// unscaledDeltaTime and more.
    /// </summary>
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = time = 0;
            frameCount = 0;
        }
    }
}
