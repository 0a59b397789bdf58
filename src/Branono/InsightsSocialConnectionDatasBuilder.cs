namespace Branono
{
    public class InsightsSocialConnectionDatasBuilder
    {
        public InsightsSocialConnectionDatasBuilder()
        {

        }

        /// <summary>
        /// Builds {"nid": userNetworkID}. TrackEvent unwraps the single key, so only the network ID
        /// is sent as "ev".
        /// </summary>
        public static Boomlagoon.JSON.JSONObject Build(string userNetworkID)
        {
            return new Boomlagoon.JSON.JSONObject
            {
                {"nid", userNetworkID}
            };
        }
    }
}
