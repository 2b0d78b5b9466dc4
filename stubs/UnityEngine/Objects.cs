// Stand-in for Unity's scene objects (UnityEngine is not to be had here): objects, GameObjects,
// components, MonoBehaviours and transforms, with the members the game calls, behaving as Unity
// documents them. Transforms carry position and scale only: a parent's rotation and scale do not
// move its children (the placeholder scene never rotates or scales a parent).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int lastInstanceID = 0;
        private readonly int instanceID = ++lastInstanceID;
        private string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Unique while the program runs; objects made at run time, as all are here, get
        /// positive IDs.
        /// </summary>
        public int GetInstanceID()
        {
            return instanceID;
        }

        /// <summary>
        /// The stand-in has one scene that is never unloaded, so every object already survives.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            EngineLoop.gameObjects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        internal bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                EngineLoop.AwakeActiveBehaviours();
            }
        }

        /// <summary>
        /// Finds an active object by name at any depth; inactive ones are not seen.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject gameObject in EngineLoop.gameObjects)
            {
                if (gameObject.name == name && gameObject.activeInHierarchy)
                {
                    return gameObject;
                }
            }
            return null;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return component as T;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                EngineLoop.behaviours.Add(component as MonoBehaviour);
                EngineLoop.AwakeActiveBehaviours();
            }
            return component;
        }

        /// <summary>
        /// This object's own components first, then each descendant's in hierarchy order.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            List<T> found = new List<T>();
            AddComponentsInChildren(found, includeInactive);
            return found.ToArray();
        }

        private void AddComponentsInChildren<T>(List<T> found, bool includeInactive) where T : class
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component component in components)
            {
                if (component is T)
                {
                    found.Add(component as T);
                }
            }
            foreach (Transform child in transform)
            {
                child.gameObject.AddComponentsInChildren(found, includeInactive);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Its Awake, Start and Update are called by EngineLoop, found by name as Unity does.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
    }

    /// <summary>
    /// Enumerating a transform yields its direct children, inactive ones included.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 rotation;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set
            {
                Vector3 parentPosition = parentTransform == null ? Vector3.zero : parentTransform.position;
                localPosition = new Vector3(value.x - parentPosition.x, value.y - parentPosition.y, value.z - parentPosition.z);
            }
        }

        /// <summary>
        /// Setting the parent keeps the world position, as Unity's parent setter does.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = worldPosition;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation + new Vector3(xAngle, yAngle, zAngle);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
