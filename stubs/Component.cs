// Stand-in for the Unity engine (no Unity on these machines): Component, and Behaviour with its life cycle.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        // Live behaviours in creation order (the order of Update).
        internal static readonly List<Behaviour> all = new List<Behaviour>();

        internal Callbacks callbacks;
        internal bool isEnabled = true;
        internal bool awoken;
        internal bool started;
        // OnEnable was sent and OnDisable not yet: the behaviour is awake, enabled and on an active object.
        internal bool running;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (!awoken || destroyed || !gameObject.activeInHierarchy)
                    return;
                if (value)
                    Activate();
                else
                    Deactivate();
            }
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Host.Call(this, callbacks.Awake);
            }
            if (isEnabled && !running && !destroyed && gameObject.activeInHierarchy)
            {
                running = true;
                Host.Call(this, callbacks.OnEnable);
            }
        }

        internal void Deactivate()
        {
            if (!running)
                return;
            running = false;
            Host.Call(this, callbacks.OnDisable);
        }
    }

    // The messages a behaviour's class answers, found once per class (private methods too, as Unity does).
    internal sealed class Callbacks
    {
        static readonly Dictionary<Type, Callbacks> cache = new Dictionary<Type, Callbacks>();

        public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnTriggerEnter,
            OnMouseUpAsButton, OnApplicationPause, OnApplicationQuit;

        public static Callbacks For(Type type)
        {
            if (cache.TryGetValue(type, out Callbacks callbacks))
                return callbacks;
            callbacks = new Callbacks();
            foreach (FieldInfo field in typeof(Callbacks).GetFields())
            {
                Type parameter = field.Name == nameof(OnTriggerEnter) ? typeof(Collider)
                    : field.Name == nameof(OnApplicationPause) ? typeof(bool) : null;
                field.SetValue(callbacks, Host.FindMethod(type, field.Name, parameter));
            }
            cache[type] = callbacks;
            return callbacks;
        }
    }
}
