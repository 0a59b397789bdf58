/*
 * Screen for a new best score: it wires a skip button and a share button, recolours each one on
 * hover or press, fills a localised share message and an optional icon, and leaves the score value
 * to ShowBestScore. Clicks leave the view as navigation or share events on the view's dispatcher.
 * Remove must undo every subscription made in Initialize before the widgets are destroyed.
 */
using UnityEngine;

using Navigation;

public class BestScoreView : BasicView
{
    public static string ID = "BestScoreView";
    
    public GameObject   BtnSkip;
    public GameObject   BtnShare;
    public UILabel      BestScoreLabel;
    public UILabel      OgLabel;
    
    private UISprite    btnShareBg;
    private UISprite    btnSkipBg;

    public override void Initialize()
    {
        // Hover and press feed the same handler, so the button stays highlighted while either one
        // reports true.
        UIEventListener.Get(BtnSkip).onClick += new UIEventListener.VoidDelegate(onSkipClick);
        UIEventListener.Get(BtnSkip).onHover += new UIEventListener.BoolDelegate(changeSkipButtonState);
        UIEventListener.Get(BtnSkip).onPress += new UIEventListener.BoolDelegate(changeSkipButtonState);
        
        btnSkipBg = BtnSkip.GetComponent<UISprite>();
        btnSkipBg.color = ColorUtils.HexToColor("00c4ce");

        btnShareBg = BtnShare.GetComponent<UISprite>();
        btnShareBg.color = NavigationConfig.Instance.FacebookNormalColor;
        
        UIEventListener.Get(BtnShare).onClick += new UIEventListener.VoidDelegate(onShareClick);
        UIEventListener.Get(BtnShare).onHover += new UIEventListener.BoolDelegate(changeFacebookButtonState);
        UIEventListener.Get(BtnShare).onPress += new UIEventListener.BoolDelegate(changeFacebookButtonState);
        
        // Only a configured icon replaces the texture on the child named "Icon"; otherwise the
        // prefab texture stays.
        if(NavigationConfig.Instance.BestScoreIcon != null)
        {
            UITexture bestscoreIcon = transform.FindChild("Icon").GetComponent<UITexture>();
            bestscoreIcon.mainTexture = NavigationConfig.Instance.BestScoreIcon;
        }
        
        // The template is localised first, and its %game_name% token is then replaced by the
        // localised game name.
        string ogText = Branono.ServiceLocator.Instance.Localization.Get("I have just reached a new highscore in %game_name%");
        OgLabel.text = ogText.Replace("%game_name%", Branono.ServiceLocator.Instance.Localization.Get("Game name"));
    }

    public override void Remove()
    {
        // Each removal builds a new delegate, which still matches the one added because delegates
        // compare by target and method.
        UIEventListener.Get(BtnSkip).onClick -= new UIEventListener.VoidDelegate(onSkipClick);
        UIEventListener.Get(BtnSkip).onHover -= new UIEventListener.BoolDelegate(changeSkipButtonState);
        UIEventListener.Get(BtnSkip).onPress -= new UIEventListener.BoolDelegate(changeSkipButtonState);
        
        UIEventListener.Get(BtnShare).onClick -= new UIEventListener.VoidDelegate(onShareClick);
        UIEventListener.Get(BtnShare).onHover -= new UIEventListener.BoolDelegate(changeFacebookButtonState);
        UIEventListener.Get(BtnShare).onPress -= new UIEventListener.BoolDelegate(changeFacebookButtonState);

        Destroy(BtnSkip);
        Destroy(BtnShare);
        Destroy(BestScoreLabel);
        Destroy(OgLabel);
    }

    private void changeSkipButtonState(GameObject go, bool state)
    {
        // True from hover or press gives the light colour; false restores the base colour set in
        // Initialize.
        btnSkipBg.color = ColorUtils.HexToColor((state) ? "85f3f9" : "00c4ce");
    }
    
    private void changeFacebookButtonState(GameObject go, bool state)
    {
        btnShareBg.color = (state) ? NavigationConfig.Instance.FacebookHoverColor : NavigationConfig.Instance.FacebookNormalColor;
    }
    
    // CLICKS
    private void onSkipClick(GameObject go) 
	{
		ChangeView(StartView.ID);
	}
	
	private void onShareClick(GameObject go)
	{
		dispatcher.Dispatch(FBEvent.OG);
	}

    public void ShowSplash() 
    {
        ChangeView(SplashView.ID);
    }

    public void ShowBestScore(int bestScore)
    {
        // Only the label text changes; the view does not keep the value.
        BestScoreLabel.text = bestScore.ToString();
    }
}
