/*
 * Builds {"message": message}. TrackEvent unwraps this single key, so the event's "ev" is the
 * message string itself.
 */
namespace Branono
{
    public class InsightsErrorDatasBuilder
    {
        public InsightsErrorDatasBuilder()
        {

        }

        public static Boomlagoon.JSON.JSONObject Build(string message)
        {
            return new Boomlagoon.JSON.JSONObject
            {
                {"message", message}
            };
        }
    }
}
