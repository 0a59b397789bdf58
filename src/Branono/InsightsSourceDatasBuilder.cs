namespace Branono
{
    public class InsightsSourceDatasBuilder
    {
        public InsightsSourceDatasBuilder()
        {

        }

        /// <summary>
        /// Builds {"source": utm}, the same shape as the install and new-user data. TrackEvent
        /// sends only the string.
        /// </summary>
        public static Boomlagoon.JSON.JSONObject Build(string utm)
        {
            return new Boomlagoon.JSON.JSONObject
            {
                {"source", utm}
            };
        }
    }
}
