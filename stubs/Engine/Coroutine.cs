// Stand-in for Unity's coroutines and yield instructions: a coroutine runs to its first yield when started,
// then resumes after Update (null, WaitForSeconds, WaitUntil, a nested IEnumerator or Coroutine) or at the end
// of the frame (WaitForEndOfFrame).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase { Update, EndOfFrame }
        readonly MonoBehaviour _owner;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        object _wait;
        float _resumeAt;
        internal bool Done { get; private set; }

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        internal void Stop()
        {
            Done = true;
            _owner._coroutines.Remove(this);
        }

        internal void Tick(Phase phase)
        {
            if (Done) return;
            bool endOfFrame = _wait is WaitForEndOfFrame;
            if (endOfFrame != (phase == Phase.EndOfFrame)) return;
            if (_wait is WaitForSeconds && Time.time < _resumeAt) return;
            if (_wait is Coroutine inner && !inner.Done) return;
            Step();
        }

        /// <summary>Runs the routine on to its next yield.</summary>
        internal void Step()
        {
            _wait = null;
            while (!Done)
            {
                var top = _stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (!more)
                {
                    _stack.Pop();
                    if (_stack.Count == 0) { Stop(); return; }
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested) { _stack.Push(nested); continue; }
                if (current is Coroutine c && c.Done) continue;
                _wait = current;
                if (current is WaitForSeconds w) _resumeAt = Time.time + w.Seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting => !_predicate();
    }
}
