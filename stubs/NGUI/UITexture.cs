// Stand-in for NGUI's UITexture (UI plug-in), written from the project's calls.
// A widget showing a texture.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
