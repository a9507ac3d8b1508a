// Replacement for Thread Ninja (namespace CielaSpike). No threads: StartCoroutineAsync runs the
// routine as an ordinary coroutine of the behaviour on the main loop. Ninja.JumpBack and
// Ninja.JumpToUnity are plain yield values (the engine's coroutine runner resumes after an
// unknown yield value on the next frame). Task.Wait() gives the coroutine itself, so
// `yield return task.Wait()` ends when the routine has ended (or stopped on an exception).
using System.Collections;
using UnityEngine;

namespace CielaSpike
{
    public static class Ninja
    {
        public static readonly object JumpBack = new object();
        public static readonly object JumpToUnity = new object();
    }

    public class Task
    {
        internal Coroutine coroutine;
        public Coroutine Wait() { return coroutine; }
    }

    public static class ThreadNinjaMonoBehaviourExtensions
    {
        public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine, out Task task)
        {
            task = new Task { coroutine = behaviour.StartCoroutine(routine) };
            return task.coroutine;
        }
    }
}
