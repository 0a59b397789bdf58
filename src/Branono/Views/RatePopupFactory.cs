/*
 * Adds the Android rating binding to a new GameObject placed under the library's root object and
 * returns it.
 */
using UnityEngine;

namespace Branono.Views
{
	public class RatePopupFactory
	{
		public RatePopupFactory ()
		{
		}

		public static IRatePopup createRatePopup ()
		{
			return new GameObject ("BranonoLibrary_RatePopup")
			{
                transform = { parent = BranonoLibraryUnity.BranonoLibrary.transform }
			}.AddComponent<RatePopupAndroid> ();
		}
	}
}
