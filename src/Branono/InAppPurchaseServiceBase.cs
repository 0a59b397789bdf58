/*
 * Shared purchase workflow for the platform services: a derived class talks to the store, and the
 * store's results come back through the protected callbacks here. Those callbacks parse JSON, keep
 * product and pending-transaction state, and forward outcomes to the optional delegates. A
 * purchase is kept as a pending transaction in persistent storage from the moment it succeeds
 * until ClosePendingTransaction removes it. Stored transactions are therefore loaded and sent for
 * validation again whenever a service is constructed. The expected order is Setup, Initialize,
 * products loading via InitializeCallback, Purchase, validation, Consume and finally
 * ClosePendingTransaction.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using Branono;

namespace Branono
{
    public abstract class InAppPurchaseServiceBase : MonoBehaviour, IInAppPurchaseService
    {
        /// <summary>
        /// Key under which the pending transactions are persisted as JSON.
        /// </summary>
        private const string PENDING_TRANSACTIONS_PATH = "pendingTransactions";
        private IStorage pendingTransactionsStorage;

        public List<InAppPurchaseProduct> ProductsList { get; protected set; }
		public Dictionary<string, InAppPurchaseProduct> ProductsDict { get; protected set; }
        public float AppleRate { get; protected set; }
		public float EuroRate { get; protected set; }
        public InAppPurchaseTransactionsContainer PendingTransactions { get; protected set; }

        public abstract void Setup(string[] productIdentifiers);
        public abstract void Initialize();
        public abstract void GetProductsInformations();
        public abstract void Purchase(string productId);
		public abstract void Purchase(InAppPurchaseProduct product);
        public abstract void Restore();
        public abstract void Consume(InAppPurchaseTransaction transaction);
        public abstract void ValidatePurchase(string transactionId);
        public abstract void PurchaseDone();

        /// <summary>
        /// Base constructor bodies run before derived ones. Any stored transactions therefore reach
        /// the derived ValidatePurchase before the derived constructor body has run.
        /// </summary>
        public InAppPurchaseServiceBase()
		{
            Debug.Log("Instanciating IAP Service.");

            pendingTransactionsStorage = StorageFactory.createPersistentData(PENDING_TRANSACTIONS_PATH, true);
            Debug.Log("Storage : " + pendingTransactionsStorage.JsonData);
            LoadPendingTransactions();
        }

		/// <summary>
		/// Returns null for an unknown id. Calling it before products have loaded throws, because
		/// ProductsDict is only created in ProductsLoadSucceeded.
		/// </summary>
		public InAppPurchaseProduct getProduct(string productIdentifier)
		{
			InAppPurchaseProduct product = null;
			ProductsDict.TryGetValue(productIdentifier, out product);
            return product;
		}

		public IInAppPurchaseGetProductsDelegate GetProductsDelegate { get; set; }
		public IInAppPurchaseBuyProductDelegate BuyProductDelegate { get; set; }
		public IInAppPurchaseConsumeProductDelegate ConsumeProductDelegate { get; set; }

		/*
		 *	CALLBACKS
		 */

		/*
		 *  Called when the sdk has been initialized, then fetches the products infos.
		 */
		protected void InitializeCallback(string productIdentifiersJson)
        {
            Debug.Log(productIdentifiersJson);

            // Chains straight into the product query, so products load without a separate call
            // once the store reports it is ready.
            GetProductsInformations();
        }

		/*
		 *  Called when products infos are loaded.
		 */
        protected void ProductsLoadSucceeded(string productsJson)
        {            
            Debug.Log(productsJson);
            
            // A null payload ends the call silently: no lists are rebuilt and no delegate is told,
            // not even through ProductsLoadFailed.
            if(productsJson == null)
            {
                return;
            }

            JSONObject products = JSONObject.Parse(productsJson);

            // Both collections are replaced rather than merged, so each successful load discards
            // the previous product set.
            this.ProductsDict = new Dictionary<string, InAppPurchaseProduct>();
            this.ProductsList = new List<InAppPurchaseProduct>();
			string appleCurrency = null;

            foreach(KeyValuePair<string,JSONValue> pair in products)
            {
                JSONObject productInfos = pair.Value.Obj;
                InAppPurchaseProduct product = new InAppPurchaseProduct();
                product.ProductIdentifier = productInfos["productId"].Str;
                product.Title = productInfos["title"].Str;
                product.Description = productInfos["description"].Str;
                product.Price = productInfos["price"].Str;
                product.CurrencyCode = productInfos["price_currency_code"].Str;
                JSONValue micros = productInfos["price_amount_micros"];
                // The micros value may arrive as a JSON number or a string. A number is converted
                // with ToString, and a string is taken as is, so the property is always text.
                product.PriceAmountMicros = micros.Type == JSONValueType.Number ? micros.ToString() : micros.Str;
				
				if(appleCurrency == null)
				{
					appleCurrency = product.CurrencyCode;
				}
				
                this.ProductsList.Add(product);
                // Dictionary.Add throws on a duplicate productId, which stops the load before the
                // delegate is called.
                this.ProductsDict.Add(product.ProductIdentifier, product);
            }

            if (this.GetProductsDelegate != null)
            {
                this.GetProductsDelegate.ProductsLoadSucceeded(this.ProductsList);
            }
        }

        protected void ProductsLoadFailed()
        {
            if (this.GetProductsDelegate != null)
            {
                this.GetProductsDelegate.ProductsLoadFailed();
            }
        }

        protected void PurchaseSucceeded(string validationJson)
        {
            Debug.Log(validationJson);

            if(validationJson == null)
            {
                return;
            }

            JSONObject validationInfos = JSONObject.Parse(validationJson);
            Debug.Log(validationInfos["receipt"].Str);

            // The transaction id read from the payload is the key into PendingTransactions. A
            // second report of the same id reuses the stored object and does not save again.
            string transactionId = InAppPurchaseTransaction.GetTransactionId(validationInfos);

            InAppPurchaseTransaction transaction = null;

            if(this.PendingTransactions == null)
            {
                this.PendingTransactions = new InAppPurchaseTransactionsContainer();
            }

            this.PendingTransactions.TryGetValue(transactionId, out transaction);

            // Only a new transaction is added and persisted, and this happens before the delegate
            // acts on it, so the record is already in storage.
            if(transaction == null)
            {
                transaction = new InAppPurchaseTransaction(validationInfos);
                this.PendingTransactions.Add(transaction.TransactionId, transaction);
                this.SavePendingTransactions();
            }
            
            if (this.BuyProductDelegate != null)
            {
                // The delegate is told of success for new and repeated transactions alike.
                this.BuyProductDelegate.PurchaseSucceeded(transaction);
            }
        }

        protected void ConsumeSucceeded(string transactionId)
        {
            InAppPurchaseTransaction transaction;
            // The transaction handed to the delegate is null when the id is not pending. It is not
            // removed here; removal is left to ClosePendingTransaction.
            this.PendingTransactions.TryGetValue(transactionId, out transaction);

            if(this.ConsumeProductDelegate != null)
            {
                this.ConsumeProductDelegate.ConsumeSucceeded(transaction);
            }

            this.PurchaseDone();
        }

        protected void ConsumeFailed(string transactionId)
        {
            InAppPurchaseTransaction transaction;
            // Same lookup as on success, and both outcomes end with PurchaseDone.
            this.PendingTransactions.TryGetValue(transactionId, out transaction);

            if(this.ConsumeProductDelegate != null)
            {
                this.ConsumeProductDelegate.ConsumeFailed(transaction);
            }

            this.PurchaseDone();
        }

        /*
         * Validation of the purchase, for the moment mocked by our app
         */
        protected void PurchaseValidationSucceeded(string transactionId)
        {
            InAppPurchaseTransaction transaction;
            this.PendingTransactions.TryGetValue(transactionId, out transaction);

            if (transaction != null)
            {
                // IsValid is changed only in memory and reaches storage with the next
                // SavePendingTransactions.
                transaction.IsValid = true;
            }

            if (transaction != null && this.BuyProductDelegate != null)
            {
                this.BuyProductDelegate.PurchaseValidationSucceeded(transaction);
            }
        }

        protected void PurchaseValidationFailed(string transactionId)
        {
            InAppPurchaseTransaction transaction;
            this.PendingTransactions.TryGetValue(transactionId, out transaction);

            // Nothing is marked or removed on failure. The transaction stays pending and is sent
            // for validation again on the next load.
            if (transaction != null && this.BuyProductDelegate != null)
            {
                this.BuyProductDelegate.PurchaseValidationFailed(transaction);
            }
        }

        protected void PurchaseFailed()
        {
            Debug.Log("Purchase Failed");

            if (this.BuyProductDelegate != null)
            {
                this.BuyProductDelegate.PurchaseFailed();
            }
        }

        /// <summary>
        /// Reads the stored JSON into the container, creating the container if needed, then sends
        /// every entry found for validation.
        /// </summary>
        public void LoadPendingTransactions()
        {
            if(this.PendingTransactions == null)
            {
                this.PendingTransactions = new InAppPurchaseTransactionsContainer();
            }

            this.PendingTransactions.FromJson(this.pendingTransactionsStorage.JsonData);

            if(this.PendingTransactions.Count > 0)
            {
                Debug.Log("Found " + this.PendingTransactions.Count + " pending transactions.");
                this.ValidatePendingTransactions();
            }
        }

        /// <summary>
        /// Writes the whole container each time, so the stored copy mirrors memory after every add
        /// or remove.
        /// </summary>
        public void SavePendingTransactions()
        {
            Debug.Log("Storage : " + this.pendingTransactionsStorage.JsonData);
            this.pendingTransactionsStorage.Save(this.PendingTransactions.ToJson());
        }

        /// <summary>
        /// Each entry goes to the platform's ValidatePurchase, whose result callbacks look the id
        /// up again in PendingTransactions.
        /// </summary>
        public void ValidatePendingTransactions()
        {
            foreach(KeyValuePair<string, InAppPurchaseTransaction> pair in this.PendingTransactions)
            {
                this.ValidatePurchase(pair.Key);
            }
        }

        /// <summary>
        /// Final step of a purchase: drops the entry, persists the smaller set, then tells the
        /// platform the purchase is done.
        /// </summary>
        public void ClosePendingTransaction(string transactionId)
        {
            this.PendingTransactions.Remove(transactionId);
            this.SavePendingTransactions();
            this.PurchaseDone();
        }
    }
}
