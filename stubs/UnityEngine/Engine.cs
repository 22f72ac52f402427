// Stand-in for the Unity engine: not the engine, only a plain host that runs the game's scripts.
// It keeps the scene's objects, runs the frame (Awake, Start, Update, coroutines, invokes, the
// physics step, LateUpdate), sends messages by name and loads scenes.
// The host's calls: Engine.RegisterScene(name, builder), Engine.Frame(), Engine.SetMouse(held),
// Engine.Click(gameObject), and Engine.Objects to look at the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
        internal static string pendingScene;
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        public static void RegisterScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        public static void SetMouse(bool held)
        {
            if (held && !Input.held)
                Input.downFrame = Time.frameCount;
            Input.held = held;
        }

        /// <summary>A click on the object in the world, as the engine's raycast would deliver it.</summary>
        public static void Click(GameObject gameObject)
        {
            Collider2D collider = gameObject.GetComponent<Collider2D>();
            if (gameObject.activeInHierarchy && collider != null && collider.enabled)
                gameObject.SendMessage("OnMouseDown");
        }

        public static void Frame()
        {
            AwakeNew();
            foreach (MonoBehaviour b in Running().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Running().Where(b => b.started))
                Call(b, "Update");
            MonoBehaviour.RunScheduled();
            Physics2D.Step();
            foreach (MonoBehaviour b in Running().Where(b => b.started))
                Call(b, "LateUpdate");
            if (pendingScene != null)
                Load();
            Time.time += Time.deltaTime;
            Time.frameCount++;
        }

        static List<MonoBehaviour> Running()
        {
            return behaviours.Where(b => b.awoken && b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy).ToList();
        }

        /// <summary>Awake for each new component whose object is active, in creation order.</summary>
        static void AwakeNew()
        {
            MonoBehaviour next;
            while ((next = toAwake.FirstOrDefault(b => b.gameObject.activeInHierarchy)) != null)
            {
                toAwake.Remove(next);
                next.awoken = true;
                Call(next, "Awake");
            }
        }

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!_scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject go in objects.Where(o => !o.Root.keep))
                go.destroyed = true;
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.gameObject.destroyed);
            toAwake.RemoveAll(b => b.gameObject.destroyed);
            Application.loadedLevelName = name;
            _scenes[name]();
            Console.WriteLine("Scene loaded: " + name);
            AwakeNew();
        }

        /// <summary>Calls the named message on a script, private methods too, as Unity does.</summary>
        internal static void Call(MonoBehaviour target, string name, object arg = null)
        {
            Type type = target.GetType();
            if (!_methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                _methods[(type, name)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
