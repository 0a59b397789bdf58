namespace Branono
{
    public class InsightsTokenDatasBuilder
    {
        public InsightsTokenDatasBuilder()
        {

        }

        /// <summary>
        /// Builds {"token": notificationToken}. With one key, TrackEvent sends the token string by
        /// itself as "ev".
        /// </summary>
        public static Boomlagoon.JSON.JSONObject Build(string notificationToken)
        {
            return new Boomlagoon.JSON.JSONObject
            {
                {"token", notificationToken}
            };
        }
    }
}
