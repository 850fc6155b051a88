// Stand-in for the Unity engine (no Unity on these machines): what a coroutine can yield, and the coroutine itself.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Waits in scaled time, so it never ends while Time.timeScale is 0.
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Resumes in the next frame.
    public sealed class WaitForEndOfFrame
    {
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal bool done;
        // Yielded IEnumerators run nested: the top one runs, the one below resumes when it ends.
        readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        object waitingFor;
        int yieldFrame;
        double resumeAt;

        internal Coroutine(MonoBehaviour owner, string methodName, IEnumerator routine)
        {
            this.owner = owner;
            this.methodName = methodName;
            routines.Push(routine);
        }

        // Anything yielded waits for a later frame, WaitForSeconds also for its time.
        internal bool Ready => Time.frameCount > yieldFrame
            && (!(waitingFor is WaitForSeconds) || Time.timeAsDouble >= resumeAt - Time.Tolerance);

        // Runs the coroutine up to its next yield.
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = routines.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception exception)
                {
                    done = true;
                    Host.LogException(exception);
                    return;
                }
                if (done)
                    return;
                if (!more)
                {
                    routines.Pop();
                    done = routines.Count == 0;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    routines.Push(nested);
                    continue;
                }
                waitingFor = current;
                yieldFrame = Time.frameCount;
                if (current is WaitForSeconds wait)
                    resumeAt = Time.timeAsDouble + wait.seconds;
                return;
            }
        }
    }
}
