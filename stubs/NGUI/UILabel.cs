// Stand-in for NGUI's UILabel (UI plug-in), written from the project's calls.
// A widget showing a text.
public class UILabel : UIWidget
{
	// Prefab key: "text".
	public string text = string.Empty;
}
