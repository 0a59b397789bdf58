// Stands in for the Facebook SDK for Unity (sign-in service stand-in), written from the project's calls:
// the result handed to every callback, and the callback types.

/// <summary>The answer of a Facebook call: the JSON text on success, else the error.</summary>
public class FBResult
{
	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }

	public string Error { get; private set; }
}

/// <summary>Receives the result of a login, Graph API call, app request or deep link query.</summary>
public delegate void FacebookDelegate(FBResult result);

/// <summary>Called once FB.Init is done.</summary>
public delegate void InitDelegate();

/// <summary>Told when a Facebook dialog hides or shows the game again.</summary>
public delegate void HideUnityDelegate(bool isGameShown);
