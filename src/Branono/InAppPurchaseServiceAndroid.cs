/*
 * Routes the purchase service's requests on Android to a Java bindings object through Unity's JNI
 * wrapper, while results come back through the base class callbacks. Setup must run before any
 * other call, because it stores the product ids and creates the bindings object that the other
 * methods use.
 */
using UnityEngine;
using Boomlagoon.JSON;

namespace Branono
{
    public class InAppPurchaseServiceAndroid : InAppPurchaseServiceBase
    {
        private AndroidJavaObject _unityBindings;
        private string[] skus;

		#region methods
		public InAppPurchaseServiceAndroid() : base()
        {
            
        }

        public override void Setup(string[] productIdentifiers)
        {
            skus = productIdentifiers;
            _unityBindings = new AndroidJavaObject("com.branono.services.inapp.UnityBindings");
        }

        public override void Initialize()
        {
            _unityBindings.Call( "initialize", new object[] { string.Empty, true });
        }

        public override void GetProductsInformations()
        {
            // Passes the ids stored by Setup, plus an empty second array, as the Java method's two
            // arguments.
            _unityBindings.Call( "getProductsInformations", new object[] { skus, new string[0] });
        }

        public override void Purchase(string productId)
        {
            _unityBindings.Call( "purchase", new object[] { productId });
        }
		
		public override void Purchase(InAppPurchaseProduct product)
        {
            Purchase(product.ProductIdentifier);
        }

        public override void Restore()
        {
			
        }

        public override void Consume(InAppPurchaseTransaction transaction)
        {
			_unityBindings.Call ("consume", new object[]{ transaction.Receipt, transaction.Signature });
        }
	
		public override void ValidatePurchase(string transactionId)
		{
			// Validation is answered locally and at once with success, which marks the pending
			// transaction valid and tells the buy delegate.
			this.PurchaseValidationSucceeded(transactionId);			
		}

		public override void PurchaseDone()
		{
			
		}
		#endregion
    }
}
