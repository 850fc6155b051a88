// Stand-in for the Unity engine (no Unity on these machines): the player loop, run by the example host and the tests.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public const int FramesPerSecond = 60;

        public static Action<string> Log = Console.WriteLine;

        // Debug.LogError texts and exceptions thrown by callbacks, coroutines and invokes.
        public static readonly List<string> Errors = new List<string>();

        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        static Collider pressedCollider;

        // Live objects in creation order.
        public static IEnumerable<GameObject> Objects => GameObject.all.ToArray();

        // Unity's scene load: the objects build() creates wake once it is done, in creation order.
        public static void LoadScene(Action build)
        {
            GameObject.wakeHold++;
            try
            {
                build();
            }
            finally
            {
                GameObject.wakeHold--;
            }
            foreach (GameObject go in GameObject.all.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component component in go.components.ToArray())
                        if (component is Behaviour behaviour && go.activeInHierarchy)
                            behaviour.Activate();
        }

        public static void Frame()
        {
            Time.Advance();
            Input.NextFrame();
            if (Input.GetMouseButtonDown(0))
                pressedCollider = PointedCollider();
            foreach (Behaviour behaviour in Behaviour.all.ToArray())
                if (!behaviour.started && behaviour.running)
                {
                    behaviour.started = true;
                    Call(behaviour, behaviour.callbacks.Start);
                }
            foreach (Behaviour behaviour in Behaviour.all.ToArray())
                if (behaviour.started && behaviour.running)
                    Call(behaviour, behaviour.callbacks.Update);
            MonoBehaviour.RunInvokes();
            MonoBehaviour.RunCoroutines();
            foreach (Behaviour behaviour in Behaviour.all.ToArray())
                if (behaviour.started && behaviour.running)
                    Call(behaviour, behaviour.callbacks.LateUpdate);
            // Physics is stepped once per frame here, after LateUpdate, so trigger messages arrive
            // after that frame's Update. Unity instead steps physics in its fixed-time loop before
            // Update, zero or more times per frame.
            Physics.Step();
            if (Input.GetMouseButtonUp(0))
            {
                Collider released = PointedCollider();
                if (released != null && ReferenceEquals(released, pressedCollider))
                    Send(released.gameObject, c => c.OnMouseUpAsButton);
                pressedCollider = null;
            }
            while (Object.pendingDestroys.Count > 0)
            {
                Object[] doomed = Object.pendingDestroys.ToArray();
                Object.pendingDestroys.Clear();
                foreach (Object obj in doomed)
                    Object.DestroyNow(obj);
            }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * FramesPerSecond);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        public static void MouseDown(float x, float y)
        {
            MouseMove(x, y);
            Input.Press();
        }

        public static void MouseMove(float x, float y) => Input.mousePosition = new Vector3(x, y, 0f);

        public static void MouseUp() => Input.Release();

        // Clicks the first button by that name that the pointer could reach.
        public static bool Press(string buttonName)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                Button button = go.GetComponent<Button>();
                if (go.name != buttonName || !go.activeInHierarchy || button == null)
                    continue;
                Image image = go.GetComponent<Image>();
                if (image != null && !image.raycastTarget)
                    continue;
                GraphicRaycaster raycaster = null;
                for (Transform t = go.transform; t != null && raycaster == null; t = t.parent)
                    raycaster = t.GetComponent<GraphicRaycaster>();
                if (raycaster != null && !raycaster.enabled)
                    continue;
                try
                {
                    button.onClick.Invoke();
                }
                catch (Exception exception)
                {
                    LogException(exception);
                }
                return true;
            }
            return false;
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (Behaviour behaviour in Behaviour.all.ToArray())
                if (behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, behaviour.callbacks.OnApplicationPause, paused);
        }

        public static void ApplicationQuit()
        {
            foreach (Behaviour behaviour in Behaviour.all.ToArray())
                if (behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, behaviour.callbacks.OnApplicationQuit);
            PlayerPrefs.Save();
        }

        // Back to an empty world: every object destroyed at once (with OnDisable), time at 0.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.transform.parent is null)
                    Object.DestroyNow(go);
            GameObject.all.Clear();
            Behaviour.all.Clear();
            Object.pendingDestroys.Clear();
            MonoBehaviour.Clear();
            Physics.Reset();
            Input.Reset();
            Time.Reset();
            Errors.Clear();
            pressedCollider = null;
        }

        internal static void LogError(string text)
        {
            Errors.Add(text);
            Log("Error: " + text);
        }

        internal static void LogException(Exception exception) => LogError(exception.ToString());

        // Calls a message; an exception is logged and the frame goes on, as in Unity.
        internal static void Call(Behaviour behaviour, MethodInfo method, params object[] args)
        {
            if (method is null)
                return;
            try
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception exception)
            {
                LogException(exception);
            }
        }

        // Sends a message to every awake behaviour of the object, enabled or not, as Unity does for physics messages.
        internal static void Send(GameObject go, Func<Callbacks, MethodInfo> message, params object[] args)
        {
            foreach (Component component in go.components.ToArray())
                if (component is Behaviour behaviour && behaviour.awoken && !behaviour.destroyed)
                    Call(behaviour, message(behaviour.callbacks), args);
        }

        // A method by name on the class or its bases, private ones too; parameter is its one parameter's type, or null for none.
        internal static MethodInfo FindMethod(Type type, string name, Type parameter)
        {
            var key = (type, name, parameter);
            if (methods.TryGetValue(key, out MethodInfo found))
                return found;
            Type[] parameters = parameter is null ? Type.EmptyTypes : new[] { parameter };
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found is null; t = t.BaseType)
                found = t.GetMethod(name, flags, null, parameters, null);
            methods[key] = found;
            return found;
        }

        static Collider PointedCollider()
        {
            Camera camera = Camera.main;
            if (camera == null)
                return null;
            return Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.PositiveInfinity)
                ? hit.collider : null;
        }
    }
}
