/*
 * MIME type strings for the Accept and Content-Type headers; the loaders copy them into headers
 * unchanged.
 */
namespace Branono {
	public class HttpContentType {
		/// <summary>
		/// Default for HttpRequest.Accept, so every request sends Accept: * unless it is changed.
		/// </summary>
		public const string ALL = "*";
		
		public const string OCTET_STREAM = "application/octet-stream";
		public const string JSON = "application/json";
		public const string JAVASCRIPT = "application/javascript";
		public const string PDF = "application/pdf";
		public const string RSS = "application/rss+xml";
		public const string XHTML = "application/xhtml+xml";
		public const string XML = "application/xml";
		public const string ZIP = "application/zip";
		public const string GZIP = "application/gzip";

		public const string GIF = "image/gif";
		public const string JPEG = "image/jpeg";
		public const string PNG = "image/png";
		public const string SVG = "image/svg+xml";
		
		public const string CSS = "text/css";
		public const string CSV = "text/csv";
		public const string HTML = "text/html";
		public const string TEXT = "text/plain";
	}
}
