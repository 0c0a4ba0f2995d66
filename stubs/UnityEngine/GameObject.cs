// Stand-in for Unity's GameObject, Component, Behaviour and MonoBehaviour (Unity is the host engine
// and is not rebuilt here): components, tags, the active flag, SendMessage and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool inScene;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Host.Register(this);
        }

        /// <summary>The first active object of the scene with this name.</summary>
        public static GameObject Find(string name)
        {
            return Host.objects.Find(obj => obj.name == name && !obj.destroyed && obj.activeInHierarchy);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
                Host.Added(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component component in components)
                if (component is T match)
                    found.Add(match);
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            Host.Added(component);
            return component;
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.go = this;
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName) { Host.SendMessage(this, methodName, false, null); }
        public void SendMessage(string methodName, object value) { Host.SendMessage(this, methodName, true, value); }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform node, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !node.gameObject.activeInHierarchy)
                return;
            found.AddRange(node.gameObject.GetComponents<T>());
            foreach (Transform child in node.children)
                Collect(child, includeInactive, found);
        }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

        /// <summary>Called by the host when the component is destroyed.</summary>
        internal virtual void OnDestroyed() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            // Only switching a Behaviour on calls anything here (OnEnable); Unity also calls
            // OnDisable when a Behaviour is switched off.
            set
            {
                bool was = isEnabled;
                isEnabled = value;
                if (!was && value && awoken && go.activeInHierarchy)
                    Host.Call(this, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing here, unlike Unity's StartCoroutine, which returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
