// Stand-in for the Unity engine: objects, components, scripts and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).keep = true;
        }

        /// <summary>
        /// Gives the bare name, while Unity's ToString adds the type in brackets.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, destroyed;
        bool _active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal GameObject Root
        {
            get { return transform.parent == null ? this : transform.parent.gameObject.Root; }
        }

        public void SetActive(bool value)
        {
            // Only sets the flag, so no OnEnable or OnDisable is sent, unlike Unity.
            _active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour script)
            {
                Engine.behaviours.Add(script);
                Engine.toAwake.Add(script);
            }
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Calls the named method on every script of this object that has one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(script, methodName, value);
        }

        /// <summary>
        /// Matches the whole name only, while Unity's Find also reads a name with slashes as a
        /// hierarchy path.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        /// <summary>The object's name after its parent's, as printed.</summary>
        internal string path
        {
            get { return transform.parent == null ? name : transform.parent.name + "/" + name; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Searches children whether active or not, while Unity's default skips inactive ones.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Scheduled
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public float at, repeat = -1;
            public int frame;
        }

        static readonly List<Scheduled> _scheduled = new List<Scheduled>();
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Scheduled step = new Scheduled { owner = this, routine = routine };
            _scheduled.Add(step);
            Advance(step);
        }

        public void Invoke(string methodName, float time)
        {
            _scheduled.Add(new Scheduled { owner = this, method = methodName, at = Time.time + time });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            _scheduled.Add(new Scheduled { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke()
        {
            _scheduled.RemoveAll(s => s.owner == this && s.method != null);
        }

        static void Advance(Scheduled step)
        {
            if (!step.routine.MoveNext())
            {
                _scheduled.Remove(step);
                return;
            }
            step.frame = Time.frameCount + 1;
            step.at = step.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        /// <summary>Resumes the coroutines and calls the invokes that are due.</summary>
        internal static void RunScheduled()
        {
            _scheduled.RemoveAll(s => s.owner.gameObject.destroyed);
            foreach (Scheduled step in _scheduled.ToList())
            {
                if (!_scheduled.Contains(step) || step.at > Time.time)
                    continue;
                if (step.routine != null)
                {
                    // A coroutine of an inactive object waits and resumes once it is active again,
                    // while Unity stops an object's coroutines when it is deactivated.
                    if (step.frame <= Time.frameCount && step.owner.gameObject.activeInHierarchy)
                        Advance(step);
                    continue;
                }
                if (step.repeat < 0)
                    _scheduled.Remove(step);
                else
                    step.at += step.repeat;
                Engine.Call(step.owner, step.method);
            }
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        /// <summary>World position: a child's follows its parent's.</summary>
        public Vector3 position
        {
            // Only adds offsets, so the parent's rotation and scale do not apply, unlike Unity.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.name == name);
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + Vector3.Scale(point, lossyScale);
        }
    }
}
