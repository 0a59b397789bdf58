/*
 * View with a single login button whose click is sent as FBEvent.LOGIN on the view's dispatcher;
 * Remove unsubscribes the click before destroying the button.
 */
using UnityEngine;

using Navigation;

public class FacebookConnectView : BasicView
{
    public GameObject   BtnFbLogin;

    public override void Initialize()
    {
        UIEventListener.Get(BtnFbLogin).onClick += new UIEventListener.VoidDelegate(onFbLogin);
    }
    
    public override void Remove()
    {
        UIEventListener.Get(BtnFbLogin).onClick -= new UIEventListener.VoidDelegate(onFbLogin);

        Destroy(BtnFbLogin);
    }
    
    private void onFbLogin(GameObject go) 
	{
		dispatcher.Dispatch(FBEvent.LOGIN);
	}
}
