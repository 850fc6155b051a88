// Stand-in for the Unity engine (no Unity on these machines): MonoBehaviour, its coroutines and its Invokes.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(null, routine);

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Host.FindMethod(GetType(), methodName, null);
            if (method is null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Host.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Begin(methodName, (IEnumerator)method.Invoke(this, null));
        }

        // Stops every coroutine started by that name on this behaviour, the running one too (it ends at its yield).
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine coroutine in coroutines)
                if (ReferenceEquals(coroutine.owner, this) && coroutine.methodName == methodName)
                    coroutine.done = true;
        }

        public void StopAllCoroutines() => StopCoroutines(this);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

        /// <summary>
        /// Any rate above zero repeats here and any other rate gives a single call, whereas Unity
        /// throws for a nonzero repeat rate of 0.00001 or less.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invocations.Add(new Invocation { owner = this, methodName = methodName, due = Time.timeAsDouble + time, repeatRate = repeatRate });

        public void CancelInvoke(string methodName)
        {
            foreach (Invocation invocation in invocations)
                if (ReferenceEquals(invocation.owner, this) && invocation.methodName == methodName)
                    invocation.cancelled = true;
            invocations.RemoveAll(i => i.cancelled);
        }

        public static void print(object message) => Debug.Log(message);

        Coroutine Begin(string methodName, IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Host.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, methodName, routine);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in coroutines)
                if (ReferenceEquals(coroutine.owner, owner))
                    coroutine.done = true;
        }

        // A destroyed behaviour loses its coroutines and its Invokes.
        internal static void Forget(MonoBehaviour owner)
        {
            StopCoroutines(owner);
            foreach (Invocation invocation in invocations)
                if (ReferenceEquals(invocation.owner, owner))
                    invocation.cancelled = true;
            invocations.RemoveAll(i => i.cancelled);
        }

        internal static void RunCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.done && (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy))
                    coroutine.done = true;
                if (!coroutine.done && coroutine.Ready)
                    coroutine.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        // Invokes go on while the object is inactive, as in Unity; at most one call per frame each.
        internal static void RunInvokes()
        {
            foreach (Invocation invocation in invocations.ToArray())
            {
                if (invocation.cancelled || Time.timeAsDouble < invocation.due - Time.Tolerance)
                    continue;
                if (invocation.repeatRate > 0f)
                    invocation.due += invocation.repeatRate;
                else
                    invocation.cancelled = true;
                MonoBehaviour owner = invocation.owner;
                MethodInfo method = Host.FindMethod(owner.GetType(), invocation.methodName, null);
                if (method is null)
                    Host.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + invocation.methodName + " couldn't be called.");
                else
                    Host.Call(owner, method);
            }
            invocations.RemoveAll(i => i.cancelled);
        }

        internal static void Clear()
        {
            coroutines.Clear();
            invocations.Clear();
        }

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string methodName;
            public double due;
            public float repeatRate;
            public bool cancelled;
        }
    }
}
