/*
 * Texture widget that downloads a square profile picture for a user id from the Graph API and
 * shows it once the request finishes.
 */
using UnityEngine;
using System.Collections;

public class FacebookAvatarLoader : UITexture
{
	public FacebookAvatarLoader() 
	{}

    public void Load(string id, int size = 100) 
	{
		// Width and height both take size, so the default asks for a 100 by 100 picture.
		WWW www = new WWW("https://graph.facebook.com/" + id + "/picture?width=" + size + "&height=" + size);
		StartCoroutine(LoadAvatar(www));
	}
	
	IEnumerator LoadAvatar(WWW www)
	{
		yield return www;
		
		mainTexture = www.texture;
	}
}
