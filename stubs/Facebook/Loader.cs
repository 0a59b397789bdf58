// Stands in for the Facebook SDK for Unity (sign-in service stand-in), written from the project's calls:
// the platform loader types that src/Facebook/IOSFacebookLoader.cs names, and the factory that finds
// or adds the SDK's components on its own game object.

using UnityEngine;

namespace Facebook
{
	/// <summary>A platform's Facebook implementation.</summary>
	public interface IFacebook
	{
	}

	/// <summary>The iOS implementation. This stand-in's FB answers for every platform.</summary>
	public class IOSFacebook : MonoBehaviour, IFacebook
	{
	}

	public enum IfNotExist
	{
		AddNew
	}

	public static class FBComponentFactory
	{
		private const string ObjectName = "UnityFacebookSDKPlugin";

		private static GameObject facebookObject;

		/// <summary>The component T of the SDK's game object, added when it is missing. The object is
		/// made again when the engine has destroyed it.</summary>
		public static T GetComponent<T>(IfNotExist ifNotExist) where T : MonoBehaviour
		{
			if (facebookObject == null)
			{
				facebookObject = new GameObject(ObjectName);
			}
			T component = facebookObject.GetComponent<T>();
			if (component == null)
			{
				component = facebookObject.AddComponent<T>();
			}
			return component;
		}
	}
}

namespace Facebook.FB
{
	/// <summary>Loads a platform's implementation, which a subclass names.</summary>
	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }
	}
}
