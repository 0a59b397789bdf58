/*
 * Project-wide settings asset holding per-platform application ids and service endpoints and keys.
 * On first use, Instance loads the asset named "Config" from Resources and falls back to an
 * in-memory instance with field defaults if none is found. The result is cached for later calls.
 * Every setter stores its value and then calls DirtyEditor.
 */
using UnityEngine;

public class Config : ScriptableObject
{
    // Account
    [SerializeField]
    private string _webId;
    [SerializeField]
    private string _iosId;
    [SerializeField]
    private string _androidId;
    [SerializeField]
    private string _windowsId;

    // Insights
    [SerializeField]
    private string _insightsUrl = "http://insights.example/api";
    /// <summary>
    /// Zero unless set in the asset or through InsightsSendingDelay.
    /// </summary>
    [SerializeField]
    private int _insightsSendingDelay;

    // AppCenter
    [SerializeField]
    private string _appCenterUrl;
    /// <summary>
    /// AppCenterService builds every request URL from the AppCenter URL and sends this key as
    /// XPublic.
    /// </summary>
    [SerializeField]
    private string _appCenterPublicKey;

    // Notifications
    [SerializeField]
    private string _parseApplicationID = "dummy";
    [SerializeField]
    private string _parseClientKey = "dummy";

    // TestFlightTeam
    [SerializeField]
    private string _testFlightAppToken = "XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX";

    private static Config instance;
    public static Config Instance
    {
        get
        {
            if (instance == null)
            {
                // A missing asset, or one of another type, leaves instance null and leads to the
                // fallback below.
                instance = Resources.Load("Config") as Config;
                if (instance == null)
                {
                    // Created with the field initializers' defaults and cached like a loaded
                    // asset.
                    instance = ScriptableObject.CreateInstance<Config>();
                }
            }

            return instance;
        }
    }

	public string WebId {
		get { 
			return _webId; 
		}

		set {
			_webId = value;
			DirtyEditor();
		}
	}

	public string IosId {
		get { 
			return _iosId; 
		}
		set {
			_iosId = value;
			DirtyEditor();
		}
	}

	public string AndroidId {
		get { 
			return _androidId; 
		}
		set {
			_androidId = value;
			DirtyEditor();
		}
	}
	
	public string WindowsId {
		get { 
			return _windowsId; 
		}
		set {
			_windowsId = value;
			DirtyEditor();
		}
	}

	public int InsightsSendingDelay {
        get {
            return _insightsSendingDelay;
        }
		set {
			_insightsSendingDelay = value;
			DirtyEditor();
		}
	}


	public string AppCenterUrl {
		get { 
			return _appCenterUrl; 
		}
		set {
			_appCenterUrl = value;
			DirtyEditor();
		}
	}

	public string AppCenterPublicKey {
		get { 
			return _appCenterPublicKey; 
		}
		set {
			_appCenterPublicKey = value;
			DirtyEditor();
		}
	}
	
	public string InsightsUrl {
		get { 
			return _insightsUrl; 
		}
		set {
			_insightsUrl = value;
			DirtyEditor();
		}
	}

	public string ParseApplicationID {
		get { 
			return _parseApplicationID; 
		}
		set {
			_parseApplicationID = value;
			DirtyEditor();
		}
	}

	public string ParseClientKey {
		get { 
			return _parseClientKey; 
		}
		set {
			_parseClientKey = value;
			DirtyEditor();
		}
	}
	

    public string TestFlightAppToken
    {
        get
        {
            return _testFlightAppToken;
        }
        set
        {
            _testFlightAppToken = value;
			DirtyEditor();
        }
    }

	public string ApplicationID {
		get {
			// Picks the id for the OS string set by DeviceInfosBase; mac, linux and other
			// platforms fall back to WebId. It reads ServiceLocator.Instance.DeviceInfos, so
			// BranonoLibraryUnity.Init must have run first.
			switch(Branono.ServiceLocator.Instance.DeviceInfos.OperatingSystem) {
				case "web":
					return WebId;
				case "ios":
					return IosId;
				case "android":
					return AndroidId;
				case "windows":
					return WindowsId;
				default:
					return WebId;
			}
		}
	}

    /// <summary>
    /// Called by every setter; its body is empty here.
    /// </summary>
    public void DirtyEditor()
	{
	}
}
