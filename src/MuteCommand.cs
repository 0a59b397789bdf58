/*
 * Toggles the saved "FX" value between 0 and 1 and applies it as the global audio volume; an unset
 * value reads as 0.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class MuteCommand: Command 
{
	public override void Execute() 
	{
		PlayerPrefs.SetFloat("FX", 
		                     PlayerPrefs.GetFloat("FX") == 0 
		                     ? 1f
		                     : 0f);
		AudioListener.volume = PlayerPrefs.GetFloat("FX");
	}
}
