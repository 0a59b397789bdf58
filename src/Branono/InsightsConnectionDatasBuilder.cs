/*
 * Builds the data for a connection event. version and source are required, and every other field
 * defaults to the marker "autofill", which InsightsWebTracker.TrackEvent replaces with the
 * matching device information. The utm argument is stored under the key "source".
 */
namespace Branono
{
    public class InsightsConnectionDatasBuilder
    {
        public InsightsConnectionDatasBuilder()
        {

        }

        public static Boomlagoon.JSON.JSONObject Build(string version, string utm, string os = "autofill", string firmware = "autofill", string model = "autofill", string screenSize = "autofill", string connectionType = "autofill", string browser = "autofill")
        {
            return new Boomlagoon.JSON.JSONObject
            {
                {"version", version},
                {"source", utm},
                {"os", os},
                {"firmware", firmware},
                {"model", model},
                {"screen_size",screenSize},
                {"connection_type" ,connectionType},
                {"browser" ,browser}
            };
        }
    }
}
