// NOT THE ENGINE'S API. The stand-in's own host, which examples/Play and the tests use to drive
// it: scenes registered by name in build order, the frame loop (a frame is 0.02 s of scaled
// time), keys, contacts, animation events, and the life cycle of scripts, invokes and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Host
    {
        class Timer { public Object owner; public double at; public Action act; public string method; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string scene = "", pendingScene;
        static int suspended, frameCount;
        static double fixedClock;

        /// <summary>Set by Application.Quit: the program should stop.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Every object, script, timer, key, pref and score forgotten; time at 0.</summary>
        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); sceneNames.Clear(); builders.Clear(); timers.Clear(); routines.Clear();
            scene = ""; pendingScene = null; QuitRequested = false; frameCount = 0; fixedClock = 0;
            Time.now = 0; Time.timeScale = 1;
            Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); Input.nextDown.Clear(); Input.nextUp.Clear();
            PlayerPrefs.prefs = null;
            Social.user = new LocalUser(); Social.scores.Clear(); Social.achievements.Clear(); Social.descriptions.Clear();
            // Random restarts from seed 0 after every Reset, so runs repeat; Unity seeds it
            // differently on each launch.
            Random.generator = new System.Random(0);
        }

        public static void RegisterScene(string name, Action build) { sceneNames.Add(name); builders[name] = build; }

        /// <summary>Destroys every root not kept, builds the scene, then wakes the new objects.</summary>
        public static void LoadScene(string name)
        {
            foreach (var g in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Destroy(g, 0);
            scene = name;
            suspended++;
            builders[name]();
            suspended--;
            foreach (var g in objects.Where(o => o.transform.parent == null).ToList()) Wake(g);
        }

        public static void Run(float seconds) { for (int i = 0; i < Math.Round(seconds / 0.02); i++) Frame(); }

        public static void Frame()
        {
            frameCount++;
            Input.down = Input.nextDown; Input.up = Input.nextUp;
            Input.nextDown = new HashSet<KeyCode>(); Input.nextUp = new HashSet<KeyCode>();
            // deltaTime is a fixed 0.02 s times timeScale each frame, whereas Unity's is the
            // measured length of the last frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.now += Time.deltaTime;
            foreach (var m in Scripts()) if (!m.started && Runs(m)) { m.started = true; Call(m, "Start", null); }
            for (fixedClock += Time.deltaTime; fixedClock > 0.0199; fixedClock -= 0.02)
            {
                foreach (var m in Scripts()) if (m.started && Runs(m)) Call(m, "FixedUpdate", null);
                foreach (var body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList()) body.Step(0.02f);
            }
            // No LateUpdate pass follows, though Unity calls LateUpdate after Update each frame.
            foreach (var m in Scripts()) if (m.started && Runs(m)) Call(m, "Update", null);
            foreach (var t in timers.Where(t => t.at <= Time.now + 1e-4).ToList())
            {
                if (!timers.Remove(t)) continue;
                if (ReferenceEquals(t.owner, null) || !t.owner.destroyed) t.act();
            }
            foreach (var r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frameCount && Time.now >= r.until - 1e-4 && !Advance(r)) routines.Remove(r);
            }
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                LoadScene(next);
            }
        }

        static List<MonoBehaviour> Scripts() { return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList(); }
        static bool Runs(MonoBehaviour m) { return m.awoken && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy; }

        public static void Press(KeyCode key) { Input.held.Add(key); Input.nextDown.Add(key); }
        public static void Release(KeyCode key) { Input.held.Remove(key); Input.nextUp.Add(key); }

        /// <summary>SendMessage that also returns what the last receiver returned.</summary>
        public static object Send(GameObject target, string method, object value = null) { return Send(target, method, value, true); }

        /// <summary>OnCollisionEnter (or Exit) to both objects, each naming the other.</summary>
        public static void Touch(GameObject a, GameObject b, bool enter = true)
        {
            var point = new ContactPoint { point = (a.transform.position + b.transform.position) / 2 };
            string message = enter ? "OnCollisionEnter" : "OnCollisionExit";
            Send(a, message, new Collision { gameObject = b, contacts = new[] { point } }, false);
            Send(b, message, new Collision { gameObject = a, contacts = new[] { point } }, false);
        }

        /// <summary>OnTriggerEnter to the trigger, with the other's Collider.</summary>
        public static void Enter(GameObject trigger, GameObject other) { Send(trigger, "OnTriggerEnter", other.GetComponent<Collider>(), false); }

        /// <summary>The clip's event: setting the bool true sends method after delay if still true.</summary>
        public static void AnimationEvent(Animator animator, string boolName, string method, float delay)
        {
            animator.events[boolName] = new KeyValuePair<string, float>(method, delay);
        }

        internal static object Send(GameObject g, string method, object arg, bool require)
        {
            object result = null;
            bool found = false;
            foreach (var m in g.GetComponents<MonoBehaviour>())
            {
                var mi = Method(m.GetType(), method, arg != null);
                if (mi == null) continue;
                found = true;
                result = Invoke(m, mi, arg) ?? result;
            }
            if (!found && require) Debug.Log("SendMessage " + method + " has no receiver!");
            return result;
        }

        internal static void Call(MonoBehaviour m, string method, object arg)
        {
            var mi = Method(m.GetType(), method, arg != null);
            if (mi != null) Invoke(m, mi, arg);
        }

        static MethodInfo Method(Type type, string name, bool withArg)
        {
            string key = type.FullName + " " + name + " " + withArg;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(mi => mi.Name == name).ToList();
                found = all.FirstOrDefault(mi => mi.GetParameters().Length == (withArg ? 1 : 0)) ?? all.FirstOrDefault();
            }
            return methods[key] = found;
        }

        static object Invoke(MonoBehaviour m, MethodInfo mi, object arg)
        {
            // A string argument reaches a non-string first parameter through Convert.ChangeType,
            // so a typed "3" can fill an int parameter; Unity's SendMessage does no such
            // conversion.
            var args = mi.GetParameters().Select((p, i) => i == 0 && arg != null
                ? (arg is string && p.ParameterType != typeof(string) ? Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture) : arg)
                : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
            try
            {
                return mi.Invoke(mi.IsStatic ? null : m, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static void Wake(GameObject g)
        {
            if (suspended > 0 || !g.activeInHierarchy) return;
            // Only Awake is sent; Unity also sends OnEnable right after Awake to each enabled
            // script.
            foreach (var o in g.Tree(false).ToList())
                foreach (var m in o.GetComponents<MonoBehaviour>())
                    if (!m.awoken && !m.destroyed) { m.awoken = true; Call(m, "Awake", null); }
        }

        internal static void Later(Object owner, float delay, Action act, string method = null) { timers.Add(new Timer { owner = owner, at = Time.now + delay, act = act, method = method }); }

        internal static void CancelInvoke(Object owner, string method) { timers.RemoveAll(t => t.owner == owner && t.method == method); }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Advance(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            var wait = r.body.Current as WaitForSeconds;
            r.until = Time.now + (wait != null ? wait.seconds : 0);
            r.frame = frameCount;
            return true;
        }

        /// <summary>
        /// Destruction with no delay happens at once and sends no OnDisable or OnDestroy, whereas
        /// Unity finishes destroying after the current update loop and calls OnDestroy on each
        /// script.
        /// </summary>
        internal static void Destroy(Object obj, float delay)
        {
            if (delay > 0) { Later(null, delay, () => Destroy(obj, 0)); return; }
            var g = obj as GameObject;
            if (g != null)
            {
                foreach (var o in g.Tree(true).ToList())
                {
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                    objects.Remove(o);
                }
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            }
            else
            {
                obj.destroyed = true;
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
        }

        internal static void Keep(Object target) { (target as GameObject ?? ((Component)target).gameObject).kept = true; }

        /// <summary>Instantiate: the whole hierarchy with every component's serialized fields;
        /// references into the original point at the matching clone.</summary>
        internal static Object Clone(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            suspended++;
            var root = Copy(source, null, map);
            // Values other than Unity objects, arrays and generic lists go to the clone by
            // reference, so original and clone share them, whereas Unity gives a clone its own
            // copy of each serializable class and skips fields it cannot serialize, such as
            // dictionaries.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly)
                            f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
            root.transform.position = source.transform.position;
            root.transform.rotation = source.transform.rotation;
            root.name = source.name + "(Clone)";
            suspended--;
            Wake(root);
            return map[original];
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name) { tag = g.tag, layer = g.layer, active = g.active };
            map[g] = c;
            map[g.transform] = c.transform;
            c.transform.SetParent(parent);
            c.transform.localPosition = g.transform.localPosition;
            c.transform.localRotation = g.transform.localRotation;
            foreach (var comp in g.components.Skip(1)) map[comp] = c.AddComponent(comp.GetType());
            foreach (var child in g.transform.children.ToList()) Copy(child.gameObject, c.transform, map);
            return c;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
            var array = value as Array;
            if (array != null)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
                return copy;
            }
            var list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Map(item, map));
                return copy;
            }
            return value;
        }
    }
}
