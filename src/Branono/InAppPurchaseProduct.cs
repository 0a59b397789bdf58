/*
 * Plain data holder for one store product, filled from the store's product JSON by the purchase
 * service; every price field stays a string.
 */
namespace Branono
{
	public class InAppPurchaseProduct
	{
		public InAppPurchaseProduct ()
		{
		}
		
        public string Title { get; set; }
        public string Price { get; set;  }
        public string PriceAmountMicros { get; set; }
        public string CurrencyCode { get; set; }
        public string CurrencySymbol { get; set; }
        public string Description { get; set; }
	public string ProductIdentifier { get; set; }
	}
}
