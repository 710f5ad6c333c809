// Stand-in for Unity's objects (not the engine itself): GameObject, Component, Transform,
// MonoBehaviour and ScriptableObject, with the scene kept in Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        private static bool Alive(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            return a is null ? !Alive(b) : b is null ? !Alive(a) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyQueue.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.Live).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>A live copy in the scene; references into the original's hierarchy point at the copy.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = original.Copy(null, map);
            foreach (var component in map.Values.OfType<MonoBehaviour>())
            {
                // Only fields that hold a single Object are remapped to the copy; references
                // inside arrays or lists still point into the original, unlike Unity, which remaps
                // them too.
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out var mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Wake();
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        /// <summary>Active, in the scene and not destroyed; only such objects get messages.</summary>
        internal bool Live
        {
            get { return !destroyed && activeSelf && !prefab && (transform.parent == null || transform.parent.gameObject.Live); }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Wake();
            return component;
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent in this stub, unlike Unity, which sends them when
            // an object's activity changes.
            activeSelf = value;
            Wake();
        }

        /// <summary>Runs Awake once on each behaviour of this live object and its children.</summary>
        internal void Wake()
        {
            if (!Live)
            {
                return;
            }
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    behaviour.Send("Awake");
                }
            }
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.Wake();
            }
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (var component in components)
            {
                // MemberwiseClone shares arrays, lists and other reference fields with the
                // original, whereas Unity's Instantiate gives the copy its own serialized arrays
                // and lists.
                var clone = (Component)component.Clone();
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Copy(copy.transform, map);
            }
            return copy;
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            foreach (var component in components.ToArray())
            {
                component.DestroyNow();
            }
            transform.parent = null;
            transform.DestroyNow();
            base.DestroyNow();
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            gameObject.components.Remove(this);
        }
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var worldPosition = position;
                var worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            // Parent scale is ignored in this stub: a child at local (1, 0, 0) under a parent of
            // scale 2 sits at world x 1, where Unity puts it at 2.
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }

        internal override void DestroyNow()
        {
            destroyed = true;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        internal bool Live
        {
            get { return !destroyed && gameObject.Live; }
        }

        /// <summary>Runs the message found by name, public or private, in the most derived class first.</summary>
        internal void Send(string message)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    ((Action)method.CreateDelegate(typeof(Action), this))();
                    return;
                }
            }
        }

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine starts even on an inactive object, where Unity refuses to start it and
            // logs an error.
            return new Coroutine(this, routine);
        }

        internal override void DestroyNow()
        {
            if (!destroyed && awoken)
            {
                Send("OnDestroy");
            }
            base.DestroyNow();
        }
    }

    public class ScriptableObject : Object
    {
    }
}
