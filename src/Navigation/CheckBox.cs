/*
 * Two-state toggle built from child widgets: clicking the background flips State, and the setter
 * shows the ON sprite and label while hiding the OFF pair, or the reverse. Child lookups happen in
 * Awake, so the children must exist by name by then. The click handler is removed again in
 * OnDestroy.
 */
using UnityEngine;

namespace Navigation
{
    public class CheckBox : MonoBehaviour
    {
        protected UISprite  background;
        
        protected UISprite  btnON;
        protected UILabel   labelON;
        
        protected UISprite  btnOFF;
        protected UILabel   labelOFF;
        
        /// <summary>
        /// Stays false until State is first set; until then the children keep their prefab
        /// visibility.
        /// </summary>
        protected bool      state;
        
        private void Awake() 
        {
            background  = transform.FindChild("Background").GetComponent<UISprite>();
            
            btnON       = transform.FindChild("BackgroundBtnON").GetComponent<UISprite>();
            labelON     = transform.FindChild("LabelON")        .GetComponent<UILabel>();
            
            btnOFF      = transform.FindChild("BackgroundBtnOFF").GetComponent<UISprite>();
            labelOFF    = transform.FindChild("LabelOFF")        .GetComponent<UILabel>();
            
            UIEventListener.Get(background.gameObject).onClick += new UIEventListener.VoidDelegate(onClick);
        }
        
        private void OnDestroy()
        {
            UIEventListener.Get(background.gameObject).onClick -= new UIEventListener.VoidDelegate(onClick);
        }
        
        private void onClick(GameObject go) 
        {
            // Goes through the setter rather than the field, so the visible children change along
            // with the value.
            State = !state;
        }
        
        // GETTER & SETTER
        public bool State
        {
            set
            {
                state = value;
                
                // Exactly one pair is active after each set: true shows the ON pair, false shows
                // the OFF pair.
                NGUITools.SetActive(btnON.gameObject    , state);
                NGUITools.SetActive(labelON.gameObject  , state);
                
                NGUITools.SetActive(btnOFF.gameObject   , !state);
                NGUITools.SetActive(labelOFF.gameObject , !state);
            }
            get
            {
                return state;
            }
        }
    }
}
