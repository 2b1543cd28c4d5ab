// Stand-in for the Unity engine's objects, messages, coroutines and frame loop. Player is the host's
// side: it runs the frames that the engine would run on the phone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Vuforia;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal virtual bool Alive => true;

        /// <summary>
        /// Destroy takes effect at once here and acts only on a GameObject; Unity delays
        /// destruction to the end of the frame and also removes a component passed to it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g) g.Kill();
        }

        public static implicit operator bool(Object obj) => (object)obj != null && obj.Alive;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> comps = new List<Component>();
        internal bool destroyed;
        bool self = true;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            comps.Add(transform);
            All.Add(this);
        }

        internal override bool Alive => !destroyed;
        public bool activeInHierarchy => self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            comps.Add(c);
            if (c is MonoBehaviour b)
            {
                Player.behaviours.Add(b);
                if (activeInHierarchy) Player.Enable(b);
            }
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();

        public void SetActive(bool value) => Change(() => self = value);

        /// <summary>
        /// A method that no component has is skipped quietly here; Unity's SendMessage by default
        /// logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName) => Player.Send(this, methodName);

        public static GameObject Find(string name) => All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => All.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        internal void Kill()
        {
            List<GameObject> tree = Tree().ToList();
            Change(() =>
            {
                transform.parent = null;
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    All.Remove(g);
                }
            });
            foreach (MonoBehaviour b in tree.SelectMany(g => g.comps.OfType<MonoBehaviour>()).Where(b => b.awake)) Player.Send(b, "OnDestroy");
        }

        IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));

        // Sends OnEnable or OnDisable to each object whose activeInHierarchy the change turns.
        void Change(Action change)
        {
            List<GameObject> tree = Tree().ToList();
            List<bool> was = tree.Select(g => g.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                if (tree[i].activeInHierarchy == was[i]) continue;
                foreach (MonoBehaviour b in tree[i].comps.OfType<MonoBehaviour>().ToList())
                {
                    if (was[i]) Player.routines.RemoveAll(r => r.owner == b);
                    if (was[i]) Player.Send(b, "OnDisable");
                    else Player.Enable(b);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Alive => gameObject.Alive;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In this stub enabled is a plain field, so changing it sends no OnEnable or OnDisable,
        /// unlike Unity; Player.Frame only checks it before Start and Update.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        /// <summary>
        /// Returns nothing here, where Unity returns a Coroutine that can be passed to
        /// StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Player.Routine r = new Player.Routine { owner = this, body = routine };
            if (r.Step()) Player.routines.Add(r);
        }

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Player.Any).Invoke(this, null));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 keep = position;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = keep;
            }
        }

        public Vector3 position
        {
            // World position here is the parent's position plus localPosition, ignoring the
            // parent's rotation and scale, which Unity applies.
            get => (_parent == null ? Vector3.zero : _parent.position) + localPosition;
            set => localPosition = value - (_parent == null ? Vector3.zero : _parent.position);
        }

        /// <summary>
        /// The angles are added to eulerAngles whether relativeTo is World or Self; Unity composes
        /// the rotation in the chosen space.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) => eulerAngles = eulerAngles + eulers;

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            float toDegrees = 180 / MathF.PI;
            eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * toDegrees, MathF.Atan2(d.x, d.z) * toDegrees, 0);
        }

        // Unity's order: z, then x, then y. ToLocal undoes it.
        internal Vector3 ToWorld(Vector3 v) => AboutY(AboutX(AboutZ(v, eulerAngles.z), eulerAngles.x), eulerAngles.y);
        internal Vector3 ToLocal(Vector3 v) => AboutZ(AboutX(AboutY(v, -eulerAngles.y), -eulerAngles.x), -eulerAngles.z);

        static Vector3 AboutX(Vector3 v, float a)
        {
            float c = MathF.Cos(a * MathF.PI / 180), s = MathF.Sin(a * MathF.PI / 180);
            return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
        }

        static Vector3 AboutY(Vector3 v, float a)
        {
            float c = MathF.Cos(a * MathF.PI / 180), s = MathF.Sin(a * MathF.PI / 180);
            return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
        }

        static Vector3 AboutZ(Vector3 v, float a)
        {
            float c = MathF.Cos(a * MathF.PI / 180), s = MathF.Sin(a * MathF.PI / 180);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    /// <summary>The host's side of the engine: it runs the frames, 60 to the second.</summary>
    public static class Player
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static int frames;
        static bool inFrame;

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            float due;

            internal bool Step()
            {
                if (!body.MoveNext()) return false;
                // Between frames, the next frame runs at the current time.
                due = Time.time + (body.Current is WaitForSeconds w ? w.seconds : inFrame ? Time.deltaTime : 0);
                return true;
            }

            internal bool Due => Time.time >= due - 0.0001f;
        }

        /// <summary>One frame: input and physics messages, Start and Update, coroutines; then time advances.</summary>
        public static void Frame()
        {
            if (!Application.isPlaying) return;
            inFrame = true;
            Physics.Step();
            behaviours.RemoveAll(b => !b);
            List<MonoBehaviour> live = behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in live)
            {
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            }
            foreach (AsyncOperation op in operations.ToList()) op.Step();
            foreach (Routine r in routines.ToList())
            {
                if (routines.Contains(r) && r.Due && !r.Step()) routines.Remove(r);
            }
            Input.Clear();
            frames++;
            inFrame = false;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Frame();
        }

        /// <summary>Destroys every object and clears time, input, PlayerPrefs, the scene and the host activity.</summary>
        public static void Reset()
        {
            GameObject.All.ForEach(g => g.destroyed = true);
            GameObject.All.Clear();
            behaviours.Clear();
            routines.Clear();
            operations.Clear();
            Physics.overlaps.Clear();
            frames = 0;
            inFrame = false;
            Input.Clear();
            PlayerPrefs.values.Clear();
            SceneManagement.SceneManager.Reset();
            HostActivity.Current = new HostActivity();
            CameraDevice.Instance.Stop();
            Application.isPlaying = true;
        }

        // Awake once, the first time the behaviour's object is active, then OnEnable.
        internal static void Enable(MonoBehaviour b)
        {
            if (!b.awake) Send(b, "Awake");
            b.awake = true;
            Send(b, "OnEnable");
        }

        internal static void Send(Component c, string method, params object[] args) =>
            c.GetType().GetMethod(method, Any)?.Invoke(c, args);

        internal static void Send(GameObject g, string method, params object[] args)
        {
            foreach (Component c in g.comps.ToList()) Send(c, method, args);
        }
    }
}
