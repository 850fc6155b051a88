// Stand-in for the Unity engine (no Unity on these machines): GameObject, its components and its active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Live objects in creation order.
        internal static readonly List<GameObject> all = new List<GameObject>();
        // While above zero (scene loading, Instantiate), Awake and OnEnable wait.
        internal static int wakeHold;

        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            all.Add(this);
            transform = (Transform)Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            foreach (Type type in components)
                if (!typeof(Transform).IsAssignableFrom(type))
                    AddComponent(type);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active != value)
                ChangeActivation(() => active = value);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type, true));

        public static GameObject Find(string name)
        {
            foreach (GameObject go in all)
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is Behaviour behaviour)
            {
                behaviour.callbacks = Callbacks.For(behaviour.GetType());
                Behaviour.all.Add(behaviour);
                if (wakeHold == 0 && activeInHierarchy)
                    behaviour.Activate();
            }
            return component;
        }

        // Runs a change that may switch this object on or off in the hierarchy, then tells the behaviours of the ones that changed.
        internal void ChangeActivation(Action change)
        {
            bool wasActive = activeInHierarchy;
            change();
            if (activeInHierarchy != wasActive)
            {
                if (wasActive)
                    Deactivated();
                else
                    Activated();
            }
        }

        // Awake (the first time) and OnEnable for this object and its active children, parents first.
        internal void Activated()
        {
            if (wakeHold > 0)
                return;
            foreach (Component component in components.ToArray())
            {
                if (destroyed || !activeInHierarchy)
                    return;
                if (component is Behaviour behaviour)
                    behaviour.Activate();
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeInHierarchy)
                    child.gameObject.Activated();
        }

        // OnDisable for this object and its children; their coroutines stop.
        void Deactivated()
        {
            foreach (Component component in components.ToArray())
            {
                if (activeInHierarchy)
                    return;
                if (component is Behaviour behaviour)
                    behaviour.Deactivate();
                if (component is MonoBehaviour mono)
                    MonoBehaviour.StopCoroutines(mono);
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    child.gameObject.Deactivated();
        }
    }
}
