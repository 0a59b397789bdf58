/*
 * Method names; the loaders match request.Method against these with exact string equality.
 */
namespace Branono {
	public class HttpMethod {
		public const string GET = "GET";
		public const string POST = "POST";
		public const string PUT = "PUT";
		public const string DELETE = "DELETE";
		public const string OPTIONS = "OPTIONS";
	}
}
