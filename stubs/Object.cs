// Stand-in for the Unity engine (no Unity on these machines): base of every engine object, with Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> pendingDestroys = new List<Object>();

        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        // Like Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => obj is object && !obj.destroyed;

        // As in Unity, the object goes at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj is object && !obj.destroyed && !pendingDestroys.Contains(obj))
                pendingDestroys.Add(obj);
        }

        /// <summary>
        /// The body is empty, so nothing marks the object, whereas Unity moves it to a scene that
        /// survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static Object Instantiate(Object original)
        {
            // Only a GameObject or a Component can be copied here; any other Object fails this
            // cast, whereas Unity also instantiates assets such as a ScriptableObject.
            GameObject root = original is Component component ? component.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject.wakeHold++;
            try
            {
                GameObject copy = CloneTree(root, null, map);
                copy.name = root.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component from)
                        CopyComponent(from, (Component)pair.Value, map);
            }
            finally
            {
                GameObject.wakeHold--;
            }
            var clone = (GameObject)map[root];
            if (clone.activeSelf)
                clone.Activated();
            return map[original];
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in GameObject.all)
                if (go.activeInHierarchy)
                    foreach (Component component in go.components)
                        if (type.IsInstanceOfType(component))
                            return component;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in GameObject.all)
                if (go.activeInHierarchy)
                    foreach (Component component in go.components)
                        if (component is T t)
                            found.Add(t);
            return found.ToArray();
        }

        // Destroys at once: OnDisable as Unity sends it, then the object counts as null.
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
                return;
            switch (obj)
            {
                case GameObject go:
                    go.transform.parent?.children.Remove(go.transform);
                    DestroyTree(go);
                    break;
                // Nothing is logged for a Transform here, whereas Unity logs an error that a
                // Transform can't be destroyed.
                case Transform _:
                    // As in Unity, a Transform goes only with its GameObject.
                    break;
                case Component component:
                    DestroyComponent(component);
                    component.gameObject.components.Remove(component);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component component in go.components.ToArray())
                DestroyComponent(component);
            go.destroyed = true;
            GameObject.all.Remove(go);
        }

        static void DestroyComponent(Component component)
        {
            if (component is Behaviour behaviour)
            {
                behaviour.Deactivate();
                if (behaviour is MonoBehaviour mono)
                    MonoBehaviour.Forget(mono);
                Behaviour.all.Remove(behaviour);
            }
            component.destroyed = true;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            Transform from = original.transform;
            var copy = new GameObject(original.name, from is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.SetActive(original.activeSelf);
            Transform to = copy.transform;
            to.Attach(parent);
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            map[original] = copy;
            map[from] = to;
            foreach (Component component in original.components)
                if (!(component is Transform))
                    map[component] = copy.AddComponent(component.GetType());
            foreach (Transform child in from.children)
                CloneTree(child.gameObject, to, map);
            return copy;
        }

        static void CopyComponent(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour behaviour)
                ((Behaviour)to).isEnabled = behaviour.isEnabled;
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour)
                && type != typeof(Component) && type != typeof(Transform); type = type.BaseType)
                CopyFields(type, from, to, map);
        }

        static void CopyFields(Type type, object from, object to, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (FieldInfo field in type.GetFields(flags))
                if (IsSerialized(field))
                    field.SetValue(to, CopyValue(field.GetValue(from), map));
        }

        // Unity's rule for what it serializes: public fields of serializable types.
        // The engine's own components keep all their state.
        static bool IsSerialized(FieldInfo field)
        {
            if (field.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            if (field.DeclaringType.Assembly == typeof(Object).Assembly)
                return true;
            // Private fields are skipped even when they carry SerializeField, whereas Unity
            // serializes and copies them.
            return field.IsPublic && !field.IsInitOnly && IsSerializable(field.FieldType);
        }

        static bool IsSerializable(Type type)
        {
            if (type.IsArray)
                return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializable(type.GetGenericArguments()[0]);
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type)
                    && type.Namespace?.StartsWith("System") != true);
        }

        // References into the copied hierarchy lead to the copies; everything else that is not an engine object is copied deep.
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                // A null stays null in the copy, whereas Unity's serializer gives a null field of
                // a plain serializable class, array or list a new empty instance.
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out Object copy) ? copy : obj;
                case string _:
                    return value;
                // A listener's target, or the objects a lambda captured, lead to the copies.
                case Delegate del:
                    return Delegate.Combine(Array.ConvertAll(del.GetInvocationList(), d =>
                        d.Target is Object target ? (map.TryGetValue(target, out Object newTarget)
                            ? Delegate.CreateDelegate(d.GetType(), newTarget, d.Method) : d)
                        : d.Target != null ? Delegate.CreateDelegate(d.GetType(), CopyValue(d.Target, map), d.Method) : d));
                case Array array:
                    Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list)
                        newList.Add(CopyValue(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsValueType)
                return value;
            object result = Activator.CreateInstance(type, true);
            for (; type != null && type != typeof(object); type = type.BaseType)
                CopyFields(type, value, result, map);
            return result;
        }
    }
}
