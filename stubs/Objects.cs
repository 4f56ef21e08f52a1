// Stand-in for the engine's objects and components (UnityEngine): scene objects, the transform
// hierarchy and the plain fields of the physics engine, renderer, audio mixer and navigation mesh,
// which compute nothing here. Written from the scripts' calls; only the members they use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>`if (obj)`: the object is there.</summary>
        public static implicit operator bool(Object o) { return o != null; }

        /// <summary>A copy of the object with its components and children, put into the scene.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var component = original as Component;
            GameObject copy = Copy(component != null ? component.gameObject : (GameObject)original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Only Awake is called, while Unity also calls OnEnable on active components.
            foreach (MonoBehaviour b in copy.GetComponentsInChildren<MonoBehaviour>())
                Engine.Call(b, "Awake");
            return component != null ? copy.GetComponent(component.GetType()) : copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            // The copy keeps the original's name, where Unity appends (Clone) to it.
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components)
                if (!(c is Transform))
                {
                    // This is a shallow clone: fields that point into the original's hierarchy
                    // still point there, where Unity remaps them to the copy.
                    var clone = (Component)c.MemberwiseClone();
                    clone.gameObject = copy;
                    if (clone is Behaviour)
                        ((Behaviour)clone).started = false;
                    copy.components.Add(clone);
                }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform);
            return copy;
        }

        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelf = true;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        /// <summary>A new object at the root of the loaded scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool active { get { return activeSelf; } }
        /// <summary>
        /// Only the flag changes, while Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        /// <summary>
        /// As the engine's serialiser does, public GUIStyle and array fields start filled; then
        /// Awake runs.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            foreach (var f in typeof(T).GetFields())
                if (!f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute), false) && f.GetValue(c) == null)
                {
                    if (f.FieldType == typeof(GUIStyle))
                        f.SetValue(c, new GUIStyle());
                    else if (f.FieldType.IsArray)
                        f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
            if (c is MonoBehaviour)
                Engine.Call((MonoBehaviour)(Component)c, "Awake");
            return c;
        }

        public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        /// <summary>
        /// Components on inactive objects are included, where Unity's default call leaves them out.
        /// </summary>
        public List<T> GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (c is T)
                    found.Add((T)c);
            foreach (Transform child in transform.children)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found;
        }

        /// <summary>The first active object of the scene with that name.</summary>
        public static GameObject Find(string name) { return Engine.Active().Find(o => o.name == name); }

        /// <summary>
        /// An unknown tag gives an empty array, where Unity throws for a tag not defined in its tag
        /// manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().FindAll(o => o.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Writes to standard error, where Unity sends print to Debug.Log.
        /// </summary>
        public static void print(object message) { Console.Error.WriteLine(message); }
    }

    /// <summary>Position and rotation kept relative to the parent; no scale.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                else
                    Engine.roots.Remove(gameObject);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                else
                    Engine.roots.Add(gameObject);
                position = p;
                rotation = r;
            }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * p; }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 v) { position = position + rotation * v; }

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

        /// <summary>The direct child with that name, inactive ones too.</summary>
        public Transform FindChild(string name) { return children.Find(c => c.name == name); }
    }

    public class Camera : Behaviour { }

    public class Rigidbody : Component
    {
        public float mass = 1, drag;
        public Vector3 velocity, centerOfMass;
    }

    public class Collider : Component { }

    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle, rpm, radius = 0.5f, suspensionDistance = 0.1f;
        public Vector3 center;
        /// <summary>There is no ground to find without a physics engine.</summary>
        public bool GetGroundHit(out WheelHit hit) { hit = new WheelHit(); return false; }
    }

    public struct WheelHit
    {
        public float sidewaysSlip;
        public Vector3 point;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>Nothing to hit without a physics engine.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
    }

    public class Collision
    {
        public ContactPoint[] contacts;
        public Transform transform;
    }

    public struct ContactPoint
    {
        public Collider otherCollider;
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class AudioClip : Object { }

    /// <summary>Prints the clips it plays, unless muted.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1, pitch = 1;
        public void Play() { PlayOneShot(clip, volume); }
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!mute && clip != null)
                Engine.log.WriteLine("sound " + clip.name);
        }
        public void Stop() { }
    }

    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Font : Object { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
