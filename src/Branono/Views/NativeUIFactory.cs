/*
 * Creates the native UI component on a new GameObject placed under the library's root object, and
 * returns the Android binding.
 */
using UnityEngine;

namespace Branono.Views
{
	public class NativeUIFactory
	{
		public NativeUIFactory ()
		{
		}

		public static INativeUI createAlertViewUtils ()
		{
			return new GameObject("BranonoLibrary_NativeUI")
			{
                transform = { parent = BranonoLibraryUnity.BranonoLibrary.transform }
			}.AddComponent<NativeUIAndroid> ();
		}
	}
}
