// Stand-in for the Unity engine (not Unity's code): game objects, their components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Clones a game object with its components and children, as a root, and wakes the clone.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be cloned here and any other Object fails this cast, while
            // Unity also takes a component and clones its game object.
            var clone = ((GameObject)(Object)original).Clone(null);
            clone.name += "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.Wake();
            return (T)(Object)clone;
        }
    }

    public class Component : Object
    {
        internal bool awake, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awake = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Loop.Calls.Add((this, methodName, Time.time + time, repeatRate));

        // Runs to the first yield now, then a step each frame.
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns no handle, unlike Unity's StartCoroutine, which gives a Coroutine and
            // refuses to start on an inactive game object.
            if (routine.MoveNext()) Loop.Routines.Add(routine);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Loop.Objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Wake();
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        // Awake, once, for each behaviour that is now active in the hierarchy.
        internal void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => !b.awake).ToList())
            {
                behaviour.awake = true;
                Loop.Send(behaviour, "Awake");
            }
            foreach (var child in transform.children.ToList()) child.gameObject.Wake();
        }

        internal GameObject Clone(Transform parent)
        {
            var clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            clone.transform.SetParent(parent);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.components.AddRange(components.Select(c => c.CopyTo(clone)));
            foreach (var child in transform.children) child.gameObject.Clone(clone.transform);
            return clone;
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localPosition;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.inverse * value;
        }

        // Degrees from 0 to 360, read back from the rotation that Quaternion.Euler builds.
        public Vector3 eulerAngles
        {
            // Read-only in this stub, while Unity's eulerAngles can also be set.
            get
            {
                var q = rotation;
                float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1))),
                    Degrees(MathF.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y))),
                    Degrees(MathF.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z))));
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Keeps the world position and rotation, as Unity does by default.
        public void SetParent(Transform newParent)
        {
            var (worldPosition, worldRotation) = (position, rotation);
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            float degrees = 180 / MathF.PI;
            rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * degrees, MathF.Atan2(d.x, d.z) * degrees, 0);
        }
    }

    public class Collider : Component
    {
        /// <summary>
        /// Unity's base Collider has no radius, which SphereCollider has; here every collider is a
        /// sphere of this radius.
        /// </summary>
        public float radius = 0.5f;
    }

    public class Light : Component
    {
        public float intensity = 1;
    }

    public class AudioClip : Object { }

    // Sound is a device: a source that plays prints a line naming its object and the clip.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public void Play() => Console.WriteLine($"sound: {gameObject.name} plays {clip?.name}");
        /// <summary>
        /// The volumeScale is ignored here, while Unity scales the clip's loudness by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"sound: {gameObject.name} plays {clip?.name} once");
    }

    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        /// <summary>
        /// A trigger stays true here until set again, while Unity resets it once a transition uses
        /// it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var value) ? (int)value : 0;
        public float GetLayerWeight(int layerIndex) => layerWeights.GetValueOrDefault(layerIndex);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
