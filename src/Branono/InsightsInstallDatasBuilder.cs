/*
 * Builds {"source": utm} for an install. TrackEvent reduces this single key to the bare utm
 * string.
 */
namespace Branono
{
    public class InsightsInstallDatasBuilder
    {
        public InsightsInstallDatasBuilder()
        {

        }

        public static Boomlagoon.JSON.JSONObject Build(string utm)
        {
            return new Boomlagoon.JSON.JSONObject
            {
                {"source", utm}
            };
        }
    }
}
