/*
 * Called once a Facebook logout is done.
 */
namespace Branono.Services
{
	public delegate void LogoutDelegate();
}
