/*
 * Recolours a login button between the configured normal and hover colours while it is hovered or
 * pressed. On destruction it detaches those handlers and destroys the button object as well.
 */
using UnityEngine;

namespace Navigation
{
    public class FacebookConnect : MonoBehaviour
    {
        public GameObject FacebookButton;
        
        private UISprite facebookBackground;
        
        private void Awake()
        {
            facebookBackground = FacebookButton.GetComponent<UISprite>();
            
            UIEventListener.Get(FacebookButton).onHover += new UIEventListener.BoolDelegate(changeFacebookButtonState);
            UIEventListener.Get(FacebookButton).onPress += new UIEventListener.BoolDelegate(changeFacebookButtonState);
        }
        
        private void OnDestroy()
        {
            UIEventListener.Get(FacebookButton).onHover -= new UIEventListener.BoolDelegate(changeFacebookButtonState);
            UIEventListener.Get(FacebookButton).onPress -= new UIEventListener.BoolDelegate(changeFacebookButtonState);

            Destroy(FacebookButton);
        }
        
        private void changeFacebookButtonState(GameObject go, bool state)
        {
            // The most recent hover or press event decides the colour: true gives the hover
            // colour, false the normal one.
            facebookBackground.color = (state) ? NavigationConfig.Instance.FacebookHoverColor : NavigationConfig.Instance.FacebookNormalColor;
        }
    }
}
