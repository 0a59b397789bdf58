/*
 * Marks the data of one Facebook call (init, login, logout, API, app request); the web adapter
 * keeps it under an id until the page's answer comes back.
 */
namespace Branono.Services
{
	public interface IFacebookData
	{
	}
}
