// Stand-in for the Unity engine: the frame loop and lifecycle, Time, coroutines and yield instructions,
// and EngineHost, the frame driver the host program and the tests use in place of the engine's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        internal const float frameTime = 1f / 60f;
        // Kept in double so that a long run does not drift from its frame count.
        internal static double time_;
        internal static float deltaTime_;
        internal static double fixedTime_;
        internal static bool inFixedStep;

        public static float time => (float)(inFixedStep ? fixedTime_ : time_);
        public static float deltaTime => inFixedStep ? fixedDeltaTime : deltaTime_;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeTime;
        internal int yieldFrame;
        internal bool done;
    }

    public static class EngineHost
    {
        // Raised at the end of each frame, after destroys and scene loads took effect.
        public static event Action FrameEnded;

        public static void Reset()
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Engine.DestroyNow(go);
                }
            }
            foreach (ScriptableObject so in Engine.scriptables.ToArray())
            {
                Engine.DestroyNow(so);
            }
            Engine.objects.Clear();
            Engine.behaviours.Clear();
            Engine.scriptables.Clear();
            Engine.coroutines.Clear();
            Engine.invokes.Clear();
            Engine.pendingDestroys.Clear();
            Engine.scenes.Clear();
            Engine.pendingScene = null;
            Engine.suspend = 0;
            Engine.makingTemplate = 0;
            Engine.currentScene = new SceneManagement.Scene(-1, "");
            Time.time_ = 0;
            Time.deltaTime_ = 0f;
            Time.fixedTime_ = 0;
            Time.unscaledTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Application.targetFrameRate = -1;
            Random.Reseed();
            Resources.ClearCache();
            PlayerPrefs.Reload();
            FrameEnded = null;
        }

        // A prefab asset, as the editor keeps one outside the scene: it never wakes; Instantiate makes live copies.
        public static GameObject Prefab(string name)
        {
            Engine.makingTemplate++;
            var go = new GameObject(name);
            Engine.makingTemplate--;
            return go;
        }

        public static void RegisterScene(int buildIndex, string name, Action build) => Engine.scenes.Add((buildIndex, name, build));

        // Loads at once: every object not kept with DontDestroyOnLoad is destroyed, then the scene's builder runs.
        public static void LoadScene(int buildIndex) => Engine.LoadSceneNow(buildIndex);
        public static void LoadScene(string name) => Engine.LoadSceneNow(name);

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Engine.Frame();
                FrameEnded?.Invoke();
            }
        }

        // Seconds of unscaled time, at 60 frames a second.
        public static void RunSeconds(float seconds) => RunFrames((int)Math.Ceiling(seconds * 60f - 0.001f));

        public static void Shutdown()
        {
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
            {
                if (!mb.destroyed)
                {
                    Engine.Send(mb, "OnApplicationQuit", null, false);
                }
            }
            PlayerPrefs.Save();
        }
    }

    internal static class Engine
    {
        internal sealed class InvokeEntry
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal float time;
            internal readonly float rate;

            internal InvokeEntry(MonoBehaviour owner, string method, float time, float rate)
            {
                this.owner = owner;
                this.method = method;
                this.time = time;
                this.rate = rate;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<ScriptableObject> scriptables = new List<ScriptableObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<(Object obj, float time)> pendingDestroys = new List<(Object, float)>();
        internal static readonly List<(int index, string name, Action build)> scenes = new List<(int, string, Action)>();
        internal static object pendingScene;
        internal static SceneManagement.Scene currentScene = new SceneManagement.Scene(-1, "");
        // While above zero (scene build, Instantiate copy), new components get no Awake/OnEnable yet.
        internal static int suspend;
        // While above zero (Resources building a prefab), new GameObjects are templates outside the scene.
        internal static int makingTemplate;

        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        // A method by name, private ones too, in the class or its bases (no more than one parameter).
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methodCache.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methodCache[(type, name)] = found;
            }
            return found;
        }

        // Calls a message if the object has it; an exception is logged as the engine's console does, and the loop goes on.
        internal static bool Send(Object target, string message, object arg, bool hasArg)
        {
            MethodInfo m = FindMethod(target.GetType(), message);
            if (m == null)
            {
                return false;
            }
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                {
                    StartCoroutine(mb, routine, null);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void SendSimple(Object target, string message) => Send(target, message, null, false);

        // Brings one behaviour's Awake/OnEnable/OnDisable in line with its object's active state and enabled flag.
        internal static void Refresh(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (mb.destroyed || go.isTemplate || suspend > 0)
            {
                return;
            }
            if (go.activeInHierarchy && !mb.lcAwoken)
            {
                mb.lcAwoken = true;
                SendSimple(mb, "Awake");
            }
            bool on = !mb.destroyed && mb.lcAwoken && mb.enabledFlag && go.activeInHierarchy;
            if (on && !mb.lcOn)
            {
                mb.lcOn = true;
                SendSimple(mb, "OnEnable");
            }
            else if (!on && mb.lcOn)
            {
                mb.lcOn = false;
                SendSimple(mb, "OnDisable");
            }
            if (!go.activeInHierarchy)
            {
                StopCoroutines(mb, c => true);
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.isTemplate || suspend > 0 || go.destroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Refresh(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                RefreshTree(child.gameObject);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                CollectTree(go, all);
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        DestroyComponent(c);
                    }
                    objects.Remove(g);
                }
                go.transform.SetParentRaw(null);
                return;
            }
            if (obj is Component comp)
            {
                comp.gameObject.components.Remove(comp);
                DestroyComponent(comp);
                return;
            }
            obj.destroyed = true;
            if (obj is ScriptableObject so)
            {
                SendSimple(so, "OnDisable");
                SendSimple(so, "OnDestroy");
                scriptables.Remove(so);
            }
        }

        static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children)
            {
                CollectTree(child.gameObject, all);
            }
        }

        static void DestroyComponent(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, x => true);
                invokes.RemoveAll(e => e.owner == (object)mb);
                behaviours.Remove(mb);
                if (mb.lcOn)
                {
                    mb.lcOn = false;
                    SendSimple(mb, "OnDisable");
                }
                if (mb.lcAwoken)
                {
                    SendSimple(mb, "OnDestroy");
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)owner && match(c))
                {
                    c.done = true;
                }
            }
        }

        // Runs a coroutine until its next wait, or its end.
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                if (y is Coroutine other && other.done)
                {
                    continue;
                }
                co.waitFor = y;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds ws)
                {
                    co.resumeTime = Time.time + ws.seconds;
                }
                return;
            }
        }

        // Resumes the coroutines whose wait is over; kind selects the frame phase.
        static void ResumeCoroutines(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && !co.owner.destroyed && ready(co))
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        static bool ReadyAfterUpdate(Coroutine co)
        {
            switch (co.waitFor)
            {
                case WaitForFixedUpdate _:
                case WaitForEndOfFrame _:
                    return false;
                case WaitForSeconds _:
                    return Time.time >= co.resumeTime;
                case Coroutine other:
                    return other.done;
                default:
                    return co.yieldFrame < Time.frameCount;
            }
        }

        static void ForEachBehaviour(string message, bool startedOnly)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.lcOn && (mb.lcStarted || !startedOnly))
                {
                    SendSimple(mb, message);
                }
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.lcOn && !mb.lcStarted)
                {
                    mb.lcStarted = true;
                    SendSimple(mb, "Start");
                }
            }
        }

        internal static void Frame()
        {
            Time.frameCount++;
            Time.unscaledTime += Time.frameTime;
            Time.deltaTime_ = Time.frameTime * Time.timeScale;
            Time.time_ += Time.timeScale / 60.0;

            RunStarts();
            while (Time.fixedDeltaTime > 0f && Time.fixedTime_ + Time.fixedDeltaTime <= Time.time_ + 1e-6)
            {
                Time.fixedTime_ += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    ForEachBehaviour("FixedUpdate", true);
                    ResumeCoroutines(c => c.waitFor is WaitForFixedUpdate);
                }
                finally
                {
                    Time.inFixedStep = false;
                }
            }
            RunStarts();
            ForEachBehaviour("Update", true);
            RunInvokes();
            ResumeCoroutines(ReadyAfterUpdate);
            ForEachBehaviour("LateUpdate", true);
            ResumeCoroutines(c => c.waitFor is WaitForEndOfFrame);

            foreach ((Object obj, float time) d in pendingDestroys.ToArray())
            {
                if (d.time <= Time.time)
                {
                    pendingDestroys.Remove(d);
                    DestroyNow(d.obj);
                }
            }
            if (pendingScene != null)
            {
                object scene = pendingScene;
                pendingScene = null;
                LoadSceneNow(scene);
            }
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.time > Time.time || !invokes.Contains(e))
                {
                    continue;
                }
                if (e.rate > 0f)
                {
                    e.time += e.rate;
                }
                else
                {
                    invokes.Remove(e);
                }
                if (e.owner.destroyed)
                {
                    invokes.Remove(e);
                }
                else if (!Send(e.owner, e.method, null, false))
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                }
            }
        }

        internal static void LoadSceneNow(object scene)
        {
            int i = scenes.FindIndex(s => scene is int n ? s.index == n : s.name == (string)scene);
            if (i < 0)
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroy)
                {
                    DestroyNow(go);
                }
            }
            pendingDestroys.RemoveAll(d => !d.obj);
            bool first = currentScene.buildIndex < 0;
            currentScene = new SceneManagement.Scene(scenes[i].index, scenes[i].name);
            suspend++;
            try
            {
                scenes[i].build();
            }
            finally
            {
                suspend--;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    RefreshTree(go);
                }
            }
            if (first)
            {
                RunInitializeOnLoadMethods();
            }
        }

        // The static methods marked [RuntimeInitializeOnLoadMethod] run once, after the first scene has woken.
        static void RunInitializeOnLoadMethods()
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (Array.Exists(a.GetReferencedAssemblies(), n => n.Name == "UnityEngine"))
                {
                    foreach (Type t in a.GetTypes())
                    {
                        foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                            {
                                m.Invoke(null, null);
                            }
                        }
                    }
                }
            }
        }
    }
}
