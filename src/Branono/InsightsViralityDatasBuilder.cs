namespace Branono
{
    public class InsightsViralityDatasBuilder
    {
        public InsightsViralityDatasBuilder()
        {

        }

        /// <summary>
        /// Builds {"nb": number}. TrackEvent unwraps this single key, so e.g. Build(3) is queued
        /// with ev 3.
        /// </summary>
        public static Boomlagoon.JSON.JSONObject Build(double number)
        {
            return new Boomlagoon.JSON.JSONObject
            {
                {"nb", number}
            };
        }
    }
}
