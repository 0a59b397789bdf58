/*
 * Tints the sprite on this same object with the configured popup colour when it wakes, unlike
 * BasePopup, which tints a child.
 */
using UnityEngine;

namespace Navigation
{
    public class NavigationPopup : MonoBehaviour
    {
        protected UISprite background;
        
        private void Awake()
        {
            background = GetComponent<UISprite>();
            background.color = NavigationConfig.Instance.PopupColor;
        }
    }
}
