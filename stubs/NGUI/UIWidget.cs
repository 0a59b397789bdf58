// Stand-in for NGUI's UIWidget (UI plug-in), written from the project's calls.
// A widget has a tint colour (its alpha is the colour's alpha) and a size in pixels.
// Nothing is drawn: the host's screen printer reads these values.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	// Prefab keys: "color" ({"r","g","b","a"}), "width", "height".
	public Color color = new Color(1f, 1f, 1f, 1f);
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}
