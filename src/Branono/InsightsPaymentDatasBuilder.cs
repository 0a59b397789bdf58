namespace Branono
{
    public class InsightsPaymentDatasBuilder
    {
        public InsightsPaymentDatasBuilder()
        {

        }

        /// <summary>
        /// Builds amount, amount_euro and currency. With three keys, TrackEvent keeps the whole
        /// object under "ev".
        /// </summary>
        public static Boomlagoon.JSON.JSONObject Build(double amount, double amountEuro, string currency)
        {
            return new Boomlagoon.JSON.JSONObject
            {
                {"amount", amount},
                {"amount_euro", amountEuro},
                {"currency", currency}
            };
        }
    }
}
