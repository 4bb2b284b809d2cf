// Stand-in for the Unity engine (UnityEngine): MonoBehaviour and coroutines. Coroutines honour
// `yield return null`, WaitForSeconds (scaled by Time.timeScale), nested coroutines and StopCoroutine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator root;
        internal MonoBehaviour owner;
        internal double waitUntil;
        internal Coroutine waitingFor;
        internal bool done;
        internal Coroutine(IEnumerator routine, MonoBehaviour owner)
        {
            root = routine;
            stack.Push(routine);
            this.owner = owner;
        }

        /// <summary>Runs the routine until its next yield; false once it has finished.</summary>
        internal bool Step()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds w) waitUntil = Time.now + w.seconds;
                else if (y is Coroutine c) waitingFor = c;
                return true;
            }
            done = true;
            return false;
        }

        internal bool Ready()
        {
            if (waitingFor != null)
            {
                if (!waitingFor.done) return false;
                waitingFor = null;
            }
            return Time.now >= waitUntil - 1e-6;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(routine, this);
            if (Engine.Guard(() => c.Step()) is true) coroutines.Add(c);
            else c.done = true;
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in coroutines) if (c.root == routine) c.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.done = true;
            coroutines.Remove(routine);
        }

        public void StopAllCoroutines()
        {
            foreach (var c in coroutines) c.done = true;
            coroutines.Clear();
        }

        public static void print(object message) => Debug.Log(message);

        internal override Component CloneFor(GameObject owner)
        {
            var c = (MonoBehaviour)base.CloneFor(owner);
            typeof(MonoBehaviour).GetField(nameof(coroutines), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(c, new List<Coroutine>());
            c.awoken = false;
            c.started = false;
            return c;
        }
    }
}
