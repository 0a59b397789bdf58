/*
 * Build writes the trimmed name and score, then starts a named coroutine that waits on the
 * download and sets the avatar; Reset stops it and blanks both.
 */
using UnityEngine;
using System.Collections;

public class RankingItem : MonoBehaviour 
{	
	private WWW www;
	private UITexture avatar;
	private UILabel label;

	private void Awake()
	{
		avatar = transform.FindChild("Avatar").GetComponent<UITexture>();
		label  = transform.FindChild("Label").GetComponent<UILabel>();
	}

	public void Build(RankingVO vo)
	{
		// Names over nine characters keep their first nine plus "...".
		var name = vo.Name.Length > 9 ? (vo.Name.Substring(0, 9) + "...") : vo.Name;
		label.text = name + "\n" + vo.Score;
		
		if (vo.Picture != string.Empty)
		{
			www = new WWW(vo.Picture);
			StartCoroutine("LoadAvatar", www);
		}
	}

	public void Reset()
	{
		if (www != null)
		{
			// Stopping by name keeps a late download from overwriting a reused row.
			StopCoroutine("LoadAvatar");
		}

		label.text = string.Empty;
		avatar.mainTexture = null;
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	private IEnumerator LoadAvatar(WWW www)
	{
		yield return www;
		avatar.mainTexture = www.texture;
	}
}
