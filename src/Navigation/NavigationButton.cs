/*
 * Styles a menu button from shared configuration. Awake caches an optional child label, the
 * required child "Background" and the button component. Start then applies the label and normal
 * colours and subscribes to press and hover. The background shows the pressed colour while either
 * event reports true, and OnDestroy detaches both handlers.
 */
using UnityEngine;

namespace Navigation
{
    public class NavigationButton : MonoBehaviour
    {
        protected UILabel   label;
        protected UISprite  background;
        protected UIButton  button;
        
        private void Awake()
        {
            // The label is optional, so without a child "Label" the field stays null and every
            // later colour step checks it first.
            if(transform.FindChild("Label"))
            {
                label = transform.FindChild("Label").GetComponent<UILabel>();
            }
            
            background = transform.FindChild("Background").GetComponent<UISprite>();
            button = GetComponent<UIButton>();
        }
        
        private void Start()
        {
            if(label)
            {
                label.color = NavigationConfig.Instance.ButtonsLabelColor;
            }
            
            background.color = NavigationConfig.Instance.ButtonsNormalColor;
            
            UIEventListener.Get(background.gameObject).onPress += new UIEventListener.BoolDelegate(changeButtonState);
            UIEventListener.Get(background.gameObject).onHover += new UIEventListener.BoolDelegate(changeButtonState);
        }
        
        private void OnDestroy()
        {
            UIEventListener.Get(background.gameObject).onPress -= new UIEventListener.BoolDelegate(changeButtonState);
            UIEventListener.Get(background.gameObject).onHover -= new UIEventListener.BoolDelegate(changeButtonState);
        }
        
        protected void changeButtonState(GameObject go, bool state)
        {
            if(label)
            {
                label.color = NavigationConfig.Instance.ButtonsLabelColor;
            }
            
            // Hover counts like a press here, so just pointing at the button shows the pressed
            // colour; the label colour is the same in both states.
            background.color = (state) ? NavigationConfig.Instance.ButtonsPressedColor : NavigationConfig.Instance.ButtonsNormalColor;
        }
    }
}
