// Stand-in for the Unity engine: scene objects, components and transforms, with only the members that
// the scripts, the example and the tests call. The scene is every GameObject made and not destroyed.
// A prefab is an asset, so it is kept inactive: whatever is not active in its hierarchy is skipped by
// FindObjectsOfType, and Instantiate gives an active copy. Transforms follow their parent's position
// and rotation; scale is not passed on to children.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Copies the object with its children and components. A copied component's fields that
        /// pointed inside the original point at the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(copies);
            // The copy is always made active here, whereas Unity gives the copy the original's
            // active state.
            copy.SetActive(true);
            foreach (Object clone in copies.Values)
            {
                for (Type type = clone.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                               BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(clone) is Object target && copies.TryGetValue(target, out Object mapped))
                        {
                            field.SetValue(clone, mapped);
                        }
                    }
                }
            }
            return copy;
        }

        /// <summary>
        /// Takes the object and its children out of the scene; one already destroyed is left as it is.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            // Removal happens at once here, whereas Unity delays destruction until after the
            // current update loop.
            GameObject.scene.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// Live scene objects and components of type T, oldest first.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in GameObject.scene)
            {
                if (gameObject.activeInHierarchy)
                {
                    if (gameObject is T live)
                    {
                        found.Add(live);
                    }
                    foreach (Component component in gameObject.components)
                    {
                        if (component is T match)
                        {
                            found.Add(match);
                        }
                    }
                }
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private readonly string name;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            scene.Add(this);
        }

        public Transform transform { get; }

        internal bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
            // scripts.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls the method of that name, public or not, on each component that has one.
        /// </summary>
        public void SendMessage(string methodName)
        {
            Send(methodName, new object[0]);
        }

        public void SendMessage(string methodName, object value)
        {
            Send(methodName, new object[] { value });
        }

        private void Send(string methodName, object[] arguments)
        {
            foreach (Component component in components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // When no component has the method, nothing happens here, whereas Unity's default
                // logs an error.
                if (method != null && method.GetParameters().Length == arguments.Length)
                {
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                }
            }
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name);
            copy.active = active;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component component in components)
            {
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copies).transform.SetParent(copy.transform, false);
            }
            return copy;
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

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        internal Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value + parent.position * -1); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 up
        {
            get { return rotation * new Vector3(0, 1, 0); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }
    }
}
