namespace Branono
{
    public class InsightsSpendDatasBuilder
    {
        public InsightsSpendDatasBuilder()
        {

        }

        /// <summary>
        /// Builds {"amount": amount}. As with earn data, TrackEvent sends the number alone, e.g.
        /// Build(20) gives ev 20.
        /// </summary>
        public static Boomlagoon.JSON.JSONObject Build(double amount)
        {
            return new Boomlagoon.JSON.JSONObject
            {
                {"amount", amount}
            };
        }
    }
}
