/*
 * End-of-game popup that shows a score, can swap in a configured picture at its native size, and
 * returns to the start view when continue is clicked.
 */
using UnityEngine;

using Navigation;

public class EndView : BasicView
{
    public static string ID = "EndView";

    public GameObject   BtnContinue;
    public UITexture    Quatelio;
    public UILabel      ScoreLabel;

    public override void Initialize()
    {
        // With no configured texture, the prefab's own picture and size are kept.
        if(NavigationConfig.Instance.QuatelioScorePopup != null)
        {
            Quatelio.mainTexture  = NavigationConfig.Instance.QuatelioScorePopup;
            Quatelio.width        = NavigationConfig.Instance.QuatelioScorePopup.width;
            Quatelio.height       = NavigationConfig.Instance.QuatelioScorePopup.height;
        }

        // Remove must take this handler off again before destroying the button.
        UIEventListener.Get(BtnContinue).onClick += new UIEventListener.VoidDelegate(onClickContinue);
    }

    public override void Remove()
    {
        UIEventListener.Get(BtnContinue).onClick -= new UIEventListener.VoidDelegate(onClickContinue);

        Destroy(BtnContinue);
        Destroy(Quatelio);
        Destroy(ScoreLabel);
    }

    private void onClickContinue(GameObject go) 
    {
        ChangeView(StartView.ID);
    }

    public void ShowSplash() 
    {
        ChangeView(SplashView.ID);
    }

    public void ShowScore(int score)
    {
        ScoreLabel.text = score.ToString();
    }
}
