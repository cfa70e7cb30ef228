// Stand-in for the Unity engine's GameObject: a named, tagged object holding its components (a Transform
// first), kept in the list of live objects; AddComponent, GetComponent(s)(InChildren/InParent), SetActive,
// Find among live active objects, tags, CreatePrimitive.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Every live (not destroyed) GameObject, in creation order.
        static readonly List<GameObject> liveObjects = new List<GameObject>();

        readonly List<Component> components = new List<Component>();
        readonly Transform ownTransform;
        bool selfActive = true;
        // Placed as an asset (Resources.Place): not live, never active in a hierarchy.
        internal bool isAsset;
        string ownTag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        // Builds the object with its Transform and adds it to the live list, calling no message.
        internal GameObject(string name, bool bare)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.Attach(this);
            components.Add(ownTransform);
            liveObjects.Add(this);
        }

        internal List<Component> ComponentList
        {
            get { return components; }
        }

        internal static List<GameObject> LiveObjects
        {
            get { return liveObjects; }
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return ownTag; }
            // Any string is accepted as a tag here, while Unity throws when the tag isn't defined
            // in the project's tag list.
            set { ownTag = value; }
        }

        public bool CompareTag(string tag)
        {
            return ownTag == tag;
        }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!selfActive || isDestroyed || isAsset)
                {
                    return false;
                }
                Transform parent = ownTransform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value)
            {
                return;
            }
            selfActive = value;
            Activate();
        }

        internal void SetActiveSelfInternal(bool value)
        {
            selfActive = value;
        }

        // Brings every behaviour in this hierarchy in line with its active state: Awake the first time its
        // object is active, OnEnable/OnDisable as it becomes live or stops being live.
        internal void Activate()
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    mb.RefreshState();
                }
            }
            foreach (Transform child in ownTransform.ChildList.ToArray())
            {
                child.gameObject.Activate();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // The components that the type's RequireComponent attributes name are added first when missing.
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.requiredType) == null)
                {
                    AddComponent(req.requiredType);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.RefreshState();
            }
            return c;
        }

        internal void AttachCopiedComponent(Component c)
        {
            c.Attach(this);
            components.Add(c);
        }

        internal void RemoveComponent(Component c)
        {
            RemoveReference(components, c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    result.Add((T)(object)c);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        // This object first, whatever its own state (the callers ask objects they have just deactivated),
        // then its children depth first; children set inactive only when asked for.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            CollectInChildren(result, includeInactive, true);
            return result.ToArray();
        }

        void CollectInChildren<T>(List<T> result, bool includeInactive, bool start)
        {
            if (!includeInactive && !start && !selfActive)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (c is T)
                {
                    result.Add((T)(object)c);
                }
            }
            foreach (Transform child in ownTransform.ChildList)
            {
                child.gameObject.CollectInChildren(result, includeInactive, false);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = ownTransform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        // Destroys this object's children, then its components (OnDisable and OnDestroy), then itself.
        internal override void DestroyNow()
        {
            if (isDestroyed)
            {
                return;
            }
            foreach (Transform child in ownTransform.ChildList.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            foreach (Component c in components.ToArray())
            {
                c.DestroyFromGameObject();
            }
            isDestroyed = true;
            RemoveReference(liveObjects, this);
            if (ownTransform.parent != null)
            {
                RemoveReference(ownTransform.parent.ChildList, ownTransform);
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in liveObjects)
            {
                // Only the exact name is compared here, while Unity's Find also takes a path such
                // as "Parent/Child" and walks down the hierarchy.
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that isn't defined just finds nothing in this stub, while Unity throws.
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in liveObjects)
            {
                if (go.ownTag == tag && go.activeInHierarchy)
                {
                    result.Add(go);
                }
            }
            return result.ToArray();
        }

        // Live objects of a type (GameObjects, or components) on active objects, for FindObjectOfType(s).
        internal static IEnumerable<Object> FindLiveObjects(Type type)
        {
            foreach (GameObject go in liveObjects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        // A cube (1 x 1 x 1) gets a BoxCollider and a MeshRenderer; a plane (10 x 10, flat in x and z) a
        // MeshCollider and a MeshRenderer.
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            // Unity also gives every primitive a MeshFilter, which this stub never adds.
            GameObject go = new GameObject(type.ToString());
            MeshRenderer mr;
            if (type == PrimitiveType.Cube)
            {
                go.AddComponent<BoxCollider>();
                mr = go.AddComponent<MeshRenderer>();
                mr.meshSize = Vector3.one;
            }
            else
            {
                // Every type other than Cube gets the plane's MeshCollider and 10 x 10 size here,
                // while Unity gives each primitive its own shape, so a sphere gets a
                // SphereCollider and a capsule a CapsuleCollider.
                go.AddComponent<MeshCollider>();
                mr = go.AddComponent<MeshRenderer>();
                mr.meshSize = new Vector3(10f, 0f, 10f);
            }
            return go;
        }
    }
}
