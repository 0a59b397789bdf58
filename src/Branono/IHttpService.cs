/*
 * Sends a request and optionally reports the outcome to a delegate; Go exposes a GameObject.
 */
using UnityEngine;

namespace Branono
{
	public interface IHttpService
	{
		void Send( IHttpRequest request, IHttpServiceDelegate serviceDelegate = null );
		GameObject Go{ get; set; }
	}
}
