// Stand-in for the Unity engine's UnityEngine.Object: the base of every engine object (name, instance id,
// Destroy, Instantiate, FindObjectOfType(s)). A destroyed object compares equal to null and converts to false.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId = 1;

        string objectName = "";
        int instanceId;
        internal bool isDestroyed;

        public Object()
        {
            instanceId = nextInstanceId++;
        }

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // As ==: a destroyed object equals null (and any other destroyed object).
        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return this == (Object)other;
        }

        // Removes exactly this item (destroyed objects all equal each other, so List.Remove won't do).
        internal static void RemoveReference<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0)
            {
                list.RemoveAt(i);
            }
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.isDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        // Destroy: a GameObject goes with its components and children; a component leaves its GameObject.
        // With a delay, the frame loop destroys it once that much game time has passed.
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            if (t > 0f)
            {
                EngineLoop.ScheduleDestroy(obj, Time.time + t);
                return;
            }
            // Unity's Destroy with no delay still waits until after the current Update loop, but
            // this stub marks the object destroyed at once, so the object already compares equal
            // to null on the next line of the caller.
            obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            isDestroyed = true;
        }

        // Instantiate: a GameObject is copied with its components and children; a component's whole
        // GameObject is copied and the copy's matching component returned; other objects are copied as they are.
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)CloneObject(original, null, true, position, rotation);
        }

        static Object CloneObject(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }

            GameObject sourceGO = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceComponent != null)
            {
                sourceGO = sourceComponent.gameObject;
            }

            if (sourceGO == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.instanceId = nextInstanceId++;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject rootClone = CloneHierarchy(sourceGO, map);
            rootClone.name = sourceGO.name + "(Clone)";

            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyComponentFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }

            if (parent != null)
            {
                rootClone.transform.SetParentInternal(parent, false);
            }
            if (placed)
            {
                rootClone.transform.position = position;
                rootClone.transform.rotation = rotation;
            }

            rootClone.Activate();

            if (sourceComponent != null)
            {
                return map[sourceComponent];
            }
            return rootClone;
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name, true);
            clone.tag = source.tag;
            clone.SetActiveSelfInternal(source.activeSelf);
            map[source] = clone;

            Transform st = source.transform;
            Transform ct = clone.transform;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            map[st] = ct;

            foreach (Component c in source.ComponentList)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.AttachCopiedComponent(copy);
                map[c] = copy;
            }

            for (int i = 0; i < st.childCount; i++)
            {
                GameObject childClone = CloneHierarchy(st.GetChild(i).gameObject, map);
                childClone.transform.SetParentInternal(ct, false);
            }
            return clone;
        }

        static readonly Type[] engineBaseTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        // Every field of the component's own classes is copied, except [NonSerialized] ones, which keep the
        // copy's own initial values as Unity's do; references to the original's own objects (its GameObjects
        // and components) point at their copies, and arrays and lists are copied the same way.
        static void CopyComponentFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            Behaviour sb = source as Behaviour;
            if (sb != null)
            {
                ((Behaviour)copy).SetEnabledInternal(sb.enabled);
            }
            for (Type t = source.GetType(); t != null && Array.IndexOf(engineBaseTypes, t) < 0; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity copies only fields it can serialize, meaning public fields and private
                    // ones marked [SerializeField]. This stub copies every instance field that is
                    // not [NonSerialized], including plain private fields, so the copy can carry
                    // private state that an Instantiate in Unity would reset.
                    if (!f.IsNotSerialized)
                    {
                        f.SetValue(copy, Remap(f.GetValue(source), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : value;
            }
            Array array = value as Array;
            if (array != null && array.Rank == 1)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(Remap(item, map));
                }
                return list;
            }
            // Other references, such as an instance of a [Serializable] class or a Dictionary, are
            // shared between the original and the copy. Unity's serialization would give the copy
            // its own instance of a serializable class.
            return value;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (Object o in GameObject.FindLiveObjects(type))
            {
                return o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (Object o in GameObject.FindLiveObjects(typeof(T)))
            {
                result.Add((T)o);
            }
            return result.ToArray();
        }
    }
}
