// Stand-in for the Unity engine's Component and Behaviour: a part of a GameObject (gameObject, transform,
// name, tag, GetComponent... forwarded to its GameObject); a Behaviour can be enabled and disabled.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;

        internal void Attach(GameObject go)
        {
            owner = go;
        }

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner == null ? null : owner.transform; }
        }

        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set
            {
                if (owner == null)
                {
                    base.name = value;
                }
                else
                {
                    owner.name = value;
                }
            }
        }

        public bool CompareTag(string tag)
        {
            return owner.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>();
        }

        // Destroying a component removes it from its GameObject (a Transform goes only with its GameObject).
        internal override void DestroyNow()
        {
            // Destroying a Transform is skipped silently here, whereas Unity refuses it and logs
            // an error.
            if (isDestroyed || this is Transform)
            {
                return;
            }
            DestroyFromGameObject();
        }

        internal void DestroyFromGameObject()
        {
            if (isDestroyed)
            {
                return;
            }
            OnDestroying();
            isDestroyed = true;
            if (owner != null)
            {
                owner.RemoveComponent(this);
            }
        }

        // Called just before the component is marked destroyed.
        internal virtual void OnDestroying()
        {
        }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && !isDestroyed)
                {
                    mb.RefreshState();
                }
            }
        }

        internal void SetEnabledInternal(bool value)
        {
            enabledFlag = value;
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && gameObject != null && gameObject.activeInHierarchy; }
        }
    }
}
