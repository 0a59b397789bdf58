using UnityEngine;

public class NavigationConfig : ScriptableObject
{
    private static NavigationConfig instance = null;

    [SerializeField]
    private string facebookNameSpace;

    [SerializeField]
    private string scoreOpenGraphURL;

    [SerializeField]
    private string bestScoreOpenGraphURL;

    [SerializeField]
    private string beatFriendOpenGraphURL;

    [SerializeField]
    private string openGraphLinkUrl;

    [SerializeField]
    private string iosAppID;

    [SerializeField]
    private Color cameraColor;

    [SerializeField]
    private Color buttonsNormalColor;

    [SerializeField]
    private Color buttonsPressedColor;

    [SerializeField]
    private Color buttonsLabelColor;

    [SerializeField]
    private Color paramsbuttonColor;

    [SerializeField]
    private Color paramsbuttonPressedColor;

    [SerializeField]
    private Color popupColor;

    [SerializeField]
    private Color facebookNormalColor;

    [SerializeField]
    private Color facebookHoverColor;

    [SerializeField]
    private Color titleColor;

    [SerializeField]
    private Color scoreColor;

    [SerializeField]
    private Texture bgSplashView;

    [SerializeField]
    private Texture headerSplashView;

    [SerializeField]
    private Texture quatelioScorePopup;

    [SerializeField]
    private string facebookPage;

    [SerializeField]
    private Texture bestScoreIcon;

    [SerializeField]
    private Texture friendBeatenIcon;

    [SerializeField]
    private Texture notationIcon;

    [SerializeField]
    private string twitterPage;

    [SerializeField]
    private int countPartsToShowInter = 4;

    [SerializeField]
    private int countPartsToShowNotation = 5;

    public static NavigationConfig Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load("NavigationConfig") as NavigationConfig;

                if (instance == null)
                {
                    instance = ScriptableObject.CreateInstance<NavigationConfig>();
                }
            }

            return instance;
        }
    }

    public string FacebookNamespace
    {
        get { return facebookNameSpace; }
        set
        {
            facebookNameSpace = value;
            DirtyEditor();
        }
    }

    public string ScoreOpenGraphURL
    {
        get { return scoreOpenGraphURL; }
        set
        {
            scoreOpenGraphURL = value;
            DirtyEditor();
        }
    }

    public string BestScoreOpenGraphURL
    {
        get { return bestScoreOpenGraphURL; }
        set
        {
            bestScoreOpenGraphURL = value;
            DirtyEditor();
        }
    }

    public string BeatFriendOpenGraphURL
    {
        get { return beatFriendOpenGraphURL; }
        set
        {
            beatFriendOpenGraphURL = value;
            DirtyEditor();
        }
    }

    public string OpenGraphLinkUrl
    {
        get { return openGraphLinkUrl; }
        set
        {
            openGraphLinkUrl = value;
            DirtyEditor();
        }
    }

    public string IosAppID
    {
        get { return iosAppID; }
        set
        {
            iosAppID = value;
            DirtyEditor();
        }
    }

    public Color CameraColor
    {
        get { return cameraColor; }
        set
        {
            cameraColor = value;
            DirtyEditor();
        }
    }

    public int CountPartsToShowInter
    {
        get { return countPartsToShowInter; }
        set
        {
            countPartsToShowInter = value;
            DirtyEditor();
        }
    }

    public int CountPartsToShowNotation
    {
        get { return countPartsToShowNotation; }
        set
        {
            countPartsToShowNotation = value;
            DirtyEditor();
        }
    }

    public Color ButtonsNormalColor
    {
        get { buttonsNormalColor.a = 1; return buttonsNormalColor; }
        set
        {
            buttonsNormalColor = value;
            DirtyEditor();
        }
    }

    public Color ButtonsPressedColor
    {
        get { buttonsPressedColor.a = 1; return buttonsPressedColor; }
        set
        {
            buttonsPressedColor = value;
            DirtyEditor();
        }
    }

    public Color ButtonsLabelColor
    {
        get { buttonsLabelColor.a = 1; return buttonsLabelColor; }
        set
        {
            buttonsLabelColor = value;
            DirtyEditor();
        }
    }

    public Color ParamsbuttonColor
    {
        get { paramsbuttonColor.a = 1; return paramsbuttonColor; }
        set
        {
            paramsbuttonColor = value;
            DirtyEditor();
        }
    }

    public Color ParamsbuttonPressedColor
    {
        get { paramsbuttonPressedColor.a = 1; return paramsbuttonPressedColor; }
        set
        {
            paramsbuttonPressedColor = value;
            DirtyEditor();
        }
    }

    public Color PopupColor
    {
        get { popupColor.a = 1; return popupColor; }
        set
        {
            popupColor = value;
            DirtyEditor();
        }
    }

    public Color FacebookNormalColor
    {
        get { facebookNormalColor.a = 1; return facebookNormalColor; }
        set
        {
            facebookNormalColor = value;
            DirtyEditor();
        }
    }

    public Color FacebookHoverColor
    {
        get { facebookHoverColor.a = 1; return facebookHoverColor; }
        set
        {
            facebookHoverColor = value;
            DirtyEditor();
        }
    }

    public Color TitleColor
    {
        get { titleColor.a = 1; return titleColor; }
        set
        {
            titleColor = value;
            DirtyEditor();
        }
    }

    public Color ScoreColor
    {
        get { scoreColor.a = 1; return scoreColor; }
        set
        {
            scoreColor = value;
            DirtyEditor();
        }
    }

    public Texture BgSplashView
    {
        get { return bgSplashView; }
        set
        {
            bgSplashView = value;
            DirtyEditor();
        }
    }

    public Texture HeaderSplashView
    {
        get { return headerSplashView; }
        set
        {
            headerSplashView = value;
            DirtyEditor();
        }
    }

    public Texture QuatelioScorePopup
    {
        get { return quatelioScorePopup; }
        set
        {
            quatelioScorePopup = value;
            DirtyEditor();
        }
    }

    public string FacebookPage
    {
        get { return facebookPage; }
        set
        {
            facebookPage = value;
            DirtyEditor();
        }
    }

    public Texture BestScoreIcon
    {
        get { return bestScoreIcon; }
        set
        {
            bestScoreIcon = value;
            DirtyEditor();
        }
    }

    public Texture FriendBeatenIcon
    {
        get { return friendBeatenIcon; }
        set
        {
            friendBeatenIcon = value;
            DirtyEditor();
        }
    }

    public Texture NotationIcon
    {
        get { return notationIcon; }
        set
        {
            notationIcon = value;
            DirtyEditor();
        }
    }

    public string TwitterPage
    {
        get { return twitterPage; }
        set
        {
            twitterPage = value;
            DirtyEditor();
        }
    }

    public void DirtyEditor()
    {
#if UNITY_EDITOR
        UnityEditor.EditorUtility.SetDirty(Instance);
#endif
    }
}
