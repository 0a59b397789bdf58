/*
 * Builds {"amount": amount}. As the only key, TrackEvent sends the bare number, e.g. Build(5)
 * gives ev 5.
 */
namespace Branono
{
    public class InsightsEarnDatasBuilder
    {
        public InsightsEarnDatasBuilder()
        {

        }

        public static Boomlagoon.JSON.JSONObject Build(double amount)
        {
            return new Boomlagoon.JSON.JSONObject
            {
                {"amount", amount}
            };
        }
    }
}
