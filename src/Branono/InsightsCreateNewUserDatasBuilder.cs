/*
 * Builds {"source": utm}. With only one key, TrackEvent sends the bare utm string as the event
 * data.
 */
namespace Branono
{
    public class InsightsCreateNewUserDatasBuilder
    {
        public InsightsCreateNewUserDatasBuilder()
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
