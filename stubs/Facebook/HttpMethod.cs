// Stands in for the Facebook SDK for Unity (sign-in service stand-in), written from the project's calls:
// the HTTP method of a Graph API call, and the action type of an app request.

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST
	}

	/// <summary>What an app request asks for or sends; null when the request is a plain invite.</summary>
	public sealed class OGActionType
	{
		public static readonly OGActionType AskFor = new OGActionType();
		public static readonly OGActionType Send = new OGActionType();

		private OGActionType()
		{
		}
	}
}
