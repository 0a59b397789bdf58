/*
 * Tints the popup's child named "Background" with the configured popup colour as soon as the
 * object wakes.
 */
using UnityEngine;

namespace Navigation
{
    public class BasePopup : MonoBehaviour
    {
        private void Awake()
        {
            UISprite background = transform.FindChild("Background").GetComponent<UISprite>();
            background.color = NavigationConfig.Instance.PopupColor;
        }
    }
}
