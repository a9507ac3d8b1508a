/*
 * Starts a coroutine on the given MonoBehaviour that steps through the wrapped enumerator, storing
 * each yielded value in result so callers can read the latest one.
 */
using System.Collections;
using UnityEngine;
public class CoroutineWithData {
    public Coroutine coroutine { get; private set; }
    public object result;
    private IEnumerator target;
    public CoroutineWithData(MonoBehaviour owner, IEnumerator target) {
        this.target = target;
        this.coroutine = owner.StartCoroutine(Run());
    }

    private IEnumerator Run() {
        while(target.MoveNext()) {
            result = target.Current;
            yield return result;
        }
    }
}
