/*
 * Builds {"value": value}. Being the only key, the number alone becomes the event's "ev" in
 * TrackEvent.
 */
namespace Branono
{
    public class InsightsGameplayDatasBuilder
    {
        public InsightsGameplayDatasBuilder()
        {

        }

        public static Boomlagoon.JSON.JSONObject Build(double value)
        {
            return new Boomlagoon.JSON.JSONObject
            {
                {"value", value}
            };
        }
    }
}
