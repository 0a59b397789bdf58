using UnityEngine;
using Branono;

/// <summary>
/// Localization component. Attach to a widget (UILabel, UISprite) and it will pull its data from the Localization class.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("Branono/NGUI/UI/Localize")]
[RequireComponent(typeof(UIWidget))]
public class UILocalizeBranono : MonoBehaviour
{
    
    public string key;
    bool mStarted = false;

	void OnEnable () { if (mStarted) OnLocalize(); }
	void Start () { mStarted = true; OnLocalize(); }

	/// <summary>
	/// Set the value for the widget directly.
	/// </summary>

    public string value
    {
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                UIWidget w = GetComponent<UIWidget>();
                UILabel lbl = w as UILabel;
                UISprite sp = w as UISprite;

                if (lbl != null)
                {
                    // If this is an input field, also set the default text value
                    UIInput input = NGUITools.FindInParents<UIInput>(lbl.gameObject);

                    if (input != null && input.label == lbl)
                    {
                        input.defaultText = value;
                    }
                    else
                    {
                        lbl.text = value;
                    }
                }
                else if (sp != null)
                {
                    sp.spriteName = value;
                    sp.MakePixelPerfect();
                }
            }
        }
    }

	/// <summary>
	/// This function is called by the Localization manager via a broadcast SendMessage.
	/// </summary>

	void OnLocalize ()
	{
        if (string.IsNullOrEmpty(key))
        {
            UILabel lbl = GetComponent<UILabel>();

            if (lbl != null)
            {
               key = lbl.text;
            }
        }

        if (!string.IsNullOrEmpty(key))
        {
            value = ServiceLocator.Instance.Localization.Get(key);
        }
	}
}
