// Stand-in for NGUI's UIInput (UI plug-in), written from the project's calls.
// A text field; nothing is typed here, so its label shows the default text.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	// Prefab key: "label" (a path, "path#UILabel").
	public UILabel label;

	private string mDefaultText;

	public string defaultText
	{
		get { return mDefaultText; }
		set
		{
			mDefaultText = value;
			if (label != null) label.text = value;
		}
	}
}
