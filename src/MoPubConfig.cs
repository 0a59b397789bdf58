/*
 * Holds MoPub ad unit IDs and banner settings per platform and device class in one
 * ScriptableObject asset. Instance loads the asset named MoPubConfig from Resources on first use
 * and caches it, falling back to an empty in-memory object when no asset exists. Values are
 * private serialized fields exposed through properties whose setters call DirtyEditor after
 * storing. MoPubService reads the Android values and picks the phone or tablet set from the
 * device's natural orientation.
 */
using Branono;
using UnityEngine;

public class MoPubConfig : ScriptableObject
{
    private static MoPubConfig instance;
	/// <summary>
	/// Never returns null. With no asset, the created instance has null strings and default enum
	/// values, so ad code gets null IDs rather than an exception here. The cached object is reused
	/// on later reads.
	/// </summary>
	public static MoPubConfig Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load("MoPubConfig") as MoPubConfig;
                if (instance == null)
                {
                    instance = ScriptableObject.CreateInstance<MoPubConfig>();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// SerializeField lets Unity save these private fields into the asset and show them in the
    /// inspector, while code goes through the properties.
    /// </summary>
    [SerializeField] private string androidPhoneBanner;
	[SerializeField] private string androidPhoneInter;
    [SerializeField] private string androidPhoneCrossPromo;
    [SerializeField] private string androidTabletBanner;
    [SerializeField] private string androidTabletInter;
    [SerializeField] private string androidTabletCrossPromo;
    /// <summary>
    /// The iOS IDs follow the same phone and tablet split as the Android ones.
    /// </summary>
    [SerializeField] private string iOSPhoneBanner;
    [SerializeField] private string iOSPhoneInter;
	[SerializeField] private string iOSPhoneCrossPromo;
	[SerializeField] private string iOSTabletBanner;
    [SerializeField] private string iOSTabletInter;
    [SerializeField] private string iOSTabletCrossPromo;

    /// <summary>
    /// iPhone and iPad banner type and position are kept separately.
    /// </summary>
    [SerializeField] private IosBannerTypes iPhoneBannerType;
    [SerializeField] private IosBannerPositions iPhoneBannerPosition;
    [SerializeField] private IosBannerTypes iPadBannerType;
    [SerializeField] private IosBannerPositions iPadBannerPosition;

    /// <summary>
    /// MoPubService casts these to int and then to MoPubAdPlacement, so each value's number must
    /// match the intended placement in that enum.
    /// </summary>
    [SerializeField] private AndroidBannerPositions androidPhoneBannerPosition;
    [SerializeField] private AndroidBannerPositions androidTabletBannerPosition;

    /// <summary>
    /// Like every setter here, stores the value and then calls DirtyEditor.
    /// </summary>
    public string AndroidPhoneBanner
    {
        get
        {
            return androidPhoneBanner;
        }

        set
        {
            androidPhoneBanner = value;
            DirtyEditor();
        }
    }

    public string AndroidPhoneInter
    {
        get
        {
            return androidPhoneInter;
        }

        set
        {
            androidPhoneInter = value;
            DirtyEditor();
        }
    }

    public string AndroidPhoneCrossPromo
    {
        get
        {
            return androidPhoneCrossPromo;
        }

        set
        {
            androidPhoneCrossPromo = value;
            DirtyEditor();
        }
    }

    /// <summary>
    /// Tablet IDs, which MoPubService picks when the natural orientation is neither Portrait nor
    /// PortraitUpsideDown.
    /// </summary>
    public string AndroidTabletBanner
    {
        get
        {
            return androidTabletBanner;
        }

        set
        {
            androidTabletBanner = value;
            DirtyEditor();
        }
    }

    public string AndroidTabletInter
    {
        get
        {
            return androidTabletInter;
        }

        set
        {
            androidTabletInter = value;
            DirtyEditor();
        }
    }

    public string AndroidTabletCrossPromo
    {
        get
        {
            return androidTabletCrossPromo;
        }

        set
        {
            androidTabletCrossPromo = value;
            DirtyEditor();
        }
    }

    public string IOSPhoneBanner
    {
        get
        {
            return iOSPhoneBanner;
        }

        set
        {
            iOSPhoneBanner = value;
            DirtyEditor();
        }
    }

    public string IOSPhoneInter
    {
        get
        {
            return iOSPhoneInter;
        }

        set
        {
            iOSPhoneInter = value;
            DirtyEditor();
        }
    }

    public string IOSPhoneCrossPromo
    {
        get
        {
            return iOSPhoneCrossPromo;
        }

        set
        {
            iOSPhoneCrossPromo = value;
            DirtyEditor();
        }
    }

    public string IOSTabletBanner
    {
        get
        {
            return iOSTabletBanner;
        }

        set
        {
            iOSTabletBanner = value;
            DirtyEditor();
        }
    }

    public string IOSTabletInter
    {
        get
        {
            return iOSTabletInter;
        }

        set
        {
            iOSTabletInter = value;
            DirtyEditor();
        }
    }

    public string IOSTabletCrossPromo
    {
        get
        {
            return iOSTabletCrossPromo;
        }

        set
        {
            iOSTabletCrossPromo = value;
            DirtyEditor();
        }
    }

    public IosBannerTypes IPhoneBannerType
    {
        get
        {
            return iPhoneBannerType;
        }

        set
        {
            iPhoneBannerType = value;
            DirtyEditor();
        }
    }

    public IosBannerPositions IPhoneBannerPosition
    {
        get
        {
            return iPhoneBannerPosition;
        }

        set
        {
            iPhoneBannerPosition = value;
            DirtyEditor();
        }
    }

	public IosBannerTypes IPadBannerType
    {
        get
        {
            return iPadBannerType;
        }

        set
        {
            iPadBannerType = value;
            DirtyEditor();
        }
    }

    public IosBannerPositions IPadBannerPosition
    {
        get
        {
            return iPadBannerPosition;
        }

        set
        {
            iPadBannerPosition = value;
            DirtyEditor();
        }
    }

    /// <summary>
    /// Used by MoPubService for phones; AndroidTabletBannerPosition below covers tablets.
    /// </summary>
    public AndroidBannerPositions AndroidPhoneBannerPosition
    {
        get
        {
            return androidPhoneBannerPosition;
        }

        set
        {
            androidPhoneBannerPosition = value;
            DirtyEditor();
        }
    }

    public AndroidBannerPositions AndroidTabletBannerPosition
    {
        get
        {
            return androidTabletBannerPosition;
        }

        set
        {
            androidTabletBannerPosition = value;
            DirtyEditor();
        }
    }

    /// <summary>
    /// Called after each property assignment. Its body is empty, so a set changes only the
    /// in-memory object and marks nothing.
    /// </summary>
    public void DirtyEditor()
    {
    }
}
