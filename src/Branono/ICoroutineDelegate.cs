/*
 * Contract for an object that supplies a coroutine and a parameter; CoroutineH's argument defaults
 * to null.
 */
using System.Collections;
using UnityEngine;

namespace Branono
{
	public interface ICoroutineDelegate
	{
		object CoroutineParameter{ get; }
		IEnumerator CoroutineH( object o = null );
	}
}
