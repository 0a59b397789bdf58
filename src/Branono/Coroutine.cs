/*
 * Starts its delegate's coroutine on this MonoBehaviour, passing in the delegate's own parameter;
 * CoroutineDelegate must be set before Execute.
 */
using UnityEngine;

namespace Branono
{
    public class Coroutine : MonoBehaviour
    {
        public ICoroutineDelegate CoroutineDelegate;

        public void Execute()
        {
            StartCoroutine(CoroutineDelegate.CoroutineH(CoroutineDelegate.CoroutineParameter));
        }
    }
}
