// Stand-in for the MoPub Android plug-in's MoPubAdPlacement (ad service), written from the project's calls.
// Banner places, numbered as the project's AndroidBannerPositions that it casts from.
public enum MoPubAdPlacement
{
	TopLeft = 0,
	TopCenter = 1,
	TopRight = 2,
	Centered = 3,
	BottomLeft = 4,
	BottomCenter = 5,
	BottomRight = 6
}
