// Stands in for the Facebook SDK for Unity (sign-in service stand-in), written from the project's calls:
// the app's settings, read from FacebookData.json.

public static class FBSettings
{
	/// <summary>The Facebook app id of the game.</summary>
	public static string AppId
	{
		get { return Facebook.GraphData.Instance.AppId; }
	}
}
