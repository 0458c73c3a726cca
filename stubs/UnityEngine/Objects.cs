// Stand-in for Unity's engine (UnityEngine), written for this project from what its scripts call:
// objects, components, scripts and the transform hierarchy. No renderer, no real physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// Only a null reference gives false here. In Unity an object that has been destroyed also
        /// tests false, but Destroy in this stub leaves the object testing true.
        /// </summary>
        public static implicit operator bool(Object obj) { return obj != null; }

        // Clones the whole hierarchy with its components and field values; references to parts of
        // the hierarchy point at the clone's own parts.
        public static Object Instantiate(Object original) {
            var map = new Dictionary<Object, Object>();
            // Because of the cast, only a GameObject can be cloned here; Unity also takes a
            // component, clones its whole game object and returns the matching component.
            GameObject clone = CloneTree((GameObject)original, null, map);
            clone.name = original.name + "(Clone)";
            foreach (Component copy in map.Values.OfType<Component>())
                for (Type type = copy.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(copy) is Object part && map.TryGetValue(part, out Object mapped))
                            field.SetValue(copy, mapped);
            if (clone.activeInHierarchy)
                EngineHost.Activated(clone, true);
            return clone;
        }

        // Removes a game object and its hierarchy from the level at once (Unity waits for the frame's end).
        public static void Destroy(Object obj) {
            // A component passed here fails the cast, whereas Unity removes just that component.
            // No OnDestroy message is sent either, which Unity sends to the scripts it destroys.
            var target = (GameObject)obj;
            target.SetActive(false);
            target.transform.parent = null;
            var parts = new List<Component>();
            for (var level = new List<GameObject> { target }; level.Count > 0; level = level.SelectMany(g => g.transform.Cast<Transform>().Select(t => t.gameObject)).ToList())
                parts.AddRange(level.SelectMany(g => g.components));
            EngineHost.components.RemoveAll(parts.Contains);
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
            var clone = new GameObject(source.name) { tag = source.tag, active = source.active };
            clone.transform.parent = parent;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localScale = source.transform.localScale;
            clone.transform.eulerAngles = source.transform.eulerAngles;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component part in source.components.Skip(1))
                map[part] = clone.Attach(part.Copy());
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, clone.transform, map);
            return clone;
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = Attach(new Transform());
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
                EngineHost.Activated(this, !was);
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = Attach(new T());
            if (activeInHierarchy && !EngineHost.loading)
                component.Activated(true);
            return component;
        }

        internal T Attach<T>(T component) where T : Component {
            component.gameObject = this;
            components.Add(component);
            EngineHost.components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, whereas Unity throws for a tag
        /// missing from its tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return EngineHost.components.OfType<Transform>().Select(t => t.gameObject).Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public bool CompareTag(string tag) { return gameObject.tag == tag; }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        internal virtual void Activated(bool active) { }
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component {
        /// <summary>
        /// A plain field here: changing it sends no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) { EngineHost.StartCoroutine(this, routine); }
        public void StartCoroutine(string methodName) { EngineHost.StartCoroutine(this, (IEnumerator)EngineHost.Send(this, methodName), methodName); }
        public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, methodName); }
        public void Invoke(string methodName, float time) { EngineHost.Schedule(time, () => EngineHost.Send(this, methodName)); }
        public static void print(object message) { Debug.Log(message); }

        internal override void Activated(bool active) {
            if (active) {
                if (!awoken) {
                    awoken = true;
                    EngineHost.Send(this, "Awake");
                }
                if (enabled)
                    EngineHost.Send(this, "OnEnable");
            } else {
                if (enabled)
                    EngineHost.Send(this, "OnDisable");
                EngineHost.StopCoroutines(this);
            }
        }

        internal override Component Copy() {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    // World position is the parent's world position plus localPosition; rotation is the object's own.
    public class Transform : Component, IEnumerable {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); } }

        public Vector3 position {
            // Unlike Unity, the parent's rotation and scale play no part in the world position.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // Setting the parent keeps the world position.
        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        // Half the size (width, height) of a box on this object, in world units.
        internal Vector3 HalfSize(float width, float height) {
            Vector3 scale = localScale;
            for (Transform t = parentTransform; t != null; t = t.parentTransform)
                scale = new Vector3(scale.x * t.localScale.x, scale.y * t.localScale.y, 1);
            return new Vector3(Math.Abs(width * scale.x) / 2, Math.Abs(height * scale.y) / 2, 0);
        }

        // Turns the forward (z) axis towards the target.
        public void LookAt(Vector3 target) {
            Vector3 d = target - position;
            double pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI;
            double yaw = Math.Atan2(d.x, d.z) * 180 / Math.PI;
            eulerAngles = new Vector3((float)((pitch + 360) % 360), (float)((yaw + 360) % 360), 0);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
