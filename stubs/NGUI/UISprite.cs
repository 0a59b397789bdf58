// Stand-in for NGUI's UISprite (UI plug-in), written from the project's calls.
// A widget showing a named sprite of an atlas; there is no atlas here, only the name.
using UnityEngine;

public class UISprite : UIWidget
{
	// Prefab key: "spriteName".
	public string spriteName;

	// Puts the widget on whole pixels (there is no atlas to take a native size from).
	public void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
	}
}
