/*
 * The signature matches MonoBehaviour.StartCoroutine(IEnumerator), so any MonoBehaviour satisfies
 * it just by declaring the interface.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.EntryPoint
{
    public interface ICoroutineRunner
    {
        Coroutine StartCoroutine(IEnumerator coroutine);
    }
}
