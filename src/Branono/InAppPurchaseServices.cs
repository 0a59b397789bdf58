/*
 * Contracts for in-app purchases: a service that loads product information, purchases, validates,
 * consumes and restores, plus three callback interfaces. Products are exposed both as a list and
 * as a dictionary keyed by identifier. Unfinished transactions sit in a container that can be
 * loaded, saved and validated. The service holds a settable delegate for each callback interface.
 */
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;

namespace Branono
{
	/// <summary>
	/// The purchase outcome and the validation outcome are separate callbacks; only PurchaseFailed
	/// has no transaction argument.
	/// </summary>
	public interface IInAppPurchaseBuyProductDelegate
	{
		void PurchaseSucceeded( InAppPurchaseTransaction transaction );
		void PurchaseValidationSucceeded( InAppPurchaseTransaction transaction );
		void PurchaseValidationFailed( InAppPurchaseTransaction transaction );
		void PurchaseFailed();
	}
	
	public interface IInAppPurchaseConsumeProductDelegate
	{
		void ConsumeSucceeded( InAppPurchaseTransaction transaction );
		void ConsumeFailed( InAppPurchaseTransaction transaction );
	}
	
	public interface IInAppPurchaseGetProductsDelegate
	{
		void ProductsLoadSucceeded( List<InAppPurchaseProduct> productsList );
		void ProductsLoadFailed();
	}
	
	public interface IInAppPurchaseService
	{
		List<InAppPurchaseProduct> ProductsList{ get; }
		Dictionary<string,InAppPurchaseProduct> ProductsDict{ get; }
		
		InAppPurchaseTransactionsContainer PendingTransactions{ get; }
		float AppleRate { get; }
		float EuroRate { get; }
		IInAppPurchaseGetProductsDelegate GetProductsDelegate{ get; set; }
		IInAppPurchaseBuyProductDelegate BuyProductDelegate{ get; set; }
		IInAppPurchaseConsumeProductDelegate ConsumeProductDelegate{ get; set; }
		/// <summary>
		/// Setup receives the product identifiers as a string array.
		/// </summary>
		void Setup( string[] productIdentifiers );
		void Initialize();
		void LoadPendingTransactions();
		void SavePendingTransactions();
		void ValidatePendingTransactions();
		void GetProductsInformations();
		void Purchase( string productId );
		/// <summary>
		/// Purchase is overloaded to take either a product identifier or a product object.
		/// </summary>
		void Purchase( InAppPurchaseProduct product );
		void Restore();
		InAppPurchaseProduct getProduct( string productIdentifier );
		void Consume( InAppPurchaseTransaction transaction );
		void ValidatePurchase( string transactionId );
		void ClosePendingTransaction( string transactionId );
		void PurchaseDone();
	}
}
