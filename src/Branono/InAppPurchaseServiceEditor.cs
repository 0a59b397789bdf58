/*
 * Answers the store calls from fixed in-code JSON instead of contacting a store, passing each
 * result to the base class's success callbacks. Initialize loads the product information straight
 * away, so products are reported in the same call. Purchase reports one transaction immediately.
 * Consume and ValidatePurchase each start a coroutine that waits five seconds and then reports
 * success for the given transaction id. Setup, Restore and PurchaseDone do nothing.
 */
using System.Collections;
using System.Collections.Generic;

namespace Branono
{
    public class InAppPurchaseServiceEditor : InAppPurchaseServiceBase
    {
        public InAppPurchaseServiceEditor()
            : base() { }

        /// <summary>
        /// The identifiers are ignored; the product list reported by GetProductsInformations is
        /// fixed.
        /// </summary>
        public override void Setup(string[] productIdentifiers) { }

        public override void Initialize()
        {
            // Initialization and the product load finish together, since ProductsLoadSucceeded is
            // called before Initialize returns.
            GetProductsInformations();
        }

        public override void GetProductsInformations()
        {
            // The JSON is keyed by product id, with one entry per product. price_amount_micros is
            // the price times 1,000,000, so 890000 matches "0.89 €" and 1790000 matches "1.79 €".
            string fakeProductsInformations = "{\"com.branono.template.testcreditspack\":{\"price_currency_symbol\":\"€\",\"description\":\"A wonderful test pack filled with consummable credits !\",\"type\":\"inapp\",\"productId\":\"com.branono.template.testcreditspack\",\"price\":\"0.89 €\",\"price_currency_code\":\"EUR\",\"price_amount_micros\":890000,\"title\":\"Test Credits Pack\"},\"com.branono.template.testitem\":{\"price_currency_symbol\":\"€\",\"description\":\"A unique super item haunted by a maleficent spirit !\",\"type\":\"inapp\",\"productId\":\"com.branono.template.testitem\",\"price\":\"1.79 €\",\"price_currency_code\":\"EUR\",\"price_amount_micros\":1790000,\"title\":\"Test Item\"}}";
            ProductsLoadSucceeded(fakeProductsInformations);
        }

        public override void Purchase(string productId)
        {
            // The keys are the ones InAppPurchaseTransaction.FromJson reads. The receipt is a
            // nested string. Only productId is spliced in, so every purchase reports the same
            // transactionId whatever product is bought.
            string fakeTransaction = "{\"signature\":\"\",\"receiptType\":\"AppStore\",\"receipt\":\"{\\n\\t\\\"signature\\\" = \\\"AjgMUP8YpDkq1Ue/jIe4fRagz8xPwpkRpDHQtFqfvjyQVhHTJrpuvhq81RHmURvKn7iLgHtL0sadbIT5eVwTAHP+JhjNh3ZBvnIUD0zJccbUFtg07HS8s5CtL60niu6e6DM85peoMzTXnvV8bs/rAb98pQEzcYn/1JJxEMM88jB/AAADVzCCA1MwggI7oAMCAQICCBup4+PAhm/LMA0GCSqGSIb3DQEBBQUAMH8xCzAJBgNVBAYTAlVTMRMwEQYDVQQKDApBcHBsZSBJbmMuMSYwJAYDVQQLDB1BcHBsZSBDZXJ0aWZpY2F0aW9uIEF1dGhvcml0eTEzMDEGA1UEAwwqQXBwbGUgaVR1bmVzIFN0b3JlIENlcnRpZmljYXRpb24gQXV0aG9yaXR5MB4XDTE0MDYwNzAwMDIyMVoXDTE2MDUxODE4MzEzMFowZDEjMCEGA1UEAwwaUHVyY2hhc2VSZWNlaXB0Q2VydGlmaWNhdGUxGzAZBgNVBAsMEkFwcGxlIGlUdW5lcyBTdG9yZTETMBEGA1UECgwKQXBwbGUgSW5jLjELMAkGA1UEBhMCVVMwgZ8wDQYJKoZIhvcNAQEBBQADgY0AMIGJAoGBAMmTEuLgjimLwRJxy1oEf0esUNDVEIe6wDsnnal14hNBt1v195X6n93YO7gi3orPSux9D554SkMp+Sayg84lTc362UtmYLpWnb34nqyGx9KBVTy5OGV4ljE1OwC+oTnRM+QLRCmeNxMbPZhS47T+eZtDEhVB9usk3+JM2Cogfwo7AgMBAAGjcjBwMB0GA1UdDgQWBBSJaEeNuq9Df6ZfN68Fe+I2u22ssDAMBgNVHRMBAf8EAjAAMB8GA1UdIwQYMBaAFDYd6OKdgtIBGLUyaw7XQwuRWEM6MA4GA1UdDwEB/wQEAwIHgDAQBgoqhkiG92NkBgUBBAIFADANBgkqhkiG9w0BAQUFAAOCAQEAeaJV2U51rxfcqAAe5C2/fEW8KUl4iO4lMuta7N6XzP1pZIz1NkkCtIIweyNj5URYHK+HjRKSU9RLguNl0nkfxqObiMckwRudKSq69NInrZyCD66R4K77nb9lMTABSSYlsKt8oNtlhgR/1kjSSRQcHktsDcSiQGKMdkSlp4AyXf7vnHPBe4yCwYV2PpSN04kboiJ3pBlxsGwV/ZlL26M2ueYHKYCuXhdqFwxVgm52h3oeJOOt/vY4EcQq7eqHm6m03Z9b7PRzYM2KGXHDmOMk7vDpeMVlLDPSGYz1+U3sDxJzebSpbaJmT7imzUKfggEY7xxf4czfH0yj5wNzSGTOvQ==\\\";\\n\\t\\\"purchase-info\\\" = \\\"ewoJIm9yaWdpbmFsLXB1cmNoYXNlLWRhdGUtcHN0IiA9ICIyMDE0LTA5LTE3IDA4OjU1OjQ4IEFtZXJpY2EvTG9zX0FuZ2VsZXMiOwoJInVuaXF1ZS1pZGVudGlmaWVyIiA9ICI1YmYxNjYzOTAxMmQ3MWEyMmExNzU5ZmQ2ZTQ2MzhlYWFhZWZlNGNkIjsKCSJvcmlnaW5hbC10cmFuc2FjdGlvbi1pZCIgPSAiMTAwMDAwMDEyNDE4MjYxMSI7CgkiYnZycyIgPSAiMS4wLjAiOwoJInRyYW5zYWN0aW9uLWlkIiA9ICIxMDAwMDAwMTI0MTgyNjExIjsKCSJxdWFudGl0eSIgPSAiMSI7Cgkib3JpZ2luYWwtcHVyY2hhc2UtZGF0ZS1tcyIgPSAiMTQxMDk2OTM0ODI0OSI7CgkidW5pcXVlLXZlbmRvci1pZGVudGlmaWVyIiA9ICI4NkM0RjExRi01MENELTQxOUYtOEYzRS01NTA2MEQyNUMyQTgiOwoJInByb2R1Y3QtaWQiID0gImNvbS5hZGljdGl6LnRlbXBsYXRlLnRlc3RjcmVkaXRzcGFjayI7CgkiaXRlbS1pZCIgPSAiOTE5OTk4MDI1IjsKCSJiaWQiID0gImNvbS5hZGljdGl6LnRlbXBsYXRlIjsKCSJwdXJjaGFzZS1kYXRlLW1zIiA9ICIxNDEwOTY5MzQ4MjQ5IjsKCSJwdXJjaGFzZS1kYXRlIiA9ICIyMDE0LTA5LTE3IDE1OjU1OjQ4IEV0Yy9HTVQiOwoJInB1cmNoYXNlLWRhdGUtcHN0IiA9ICIyMDE0LTA5LTE3IDA4OjU1OjQ4IEFtZXJpY2EvTG9zX0FuZ2VsZXMiOwoJIm9yaWdpbmFsLXB1cmNoYXNlLWRhdGUiID0gIjIwMTQtMDktMTcgMTU6NTU6NDggRXRjL0dNVCI7Cn0=\\\";\\n\\t\\\"environment\\\" = \\\"Sandbox\\\";\\n\\t\\\"pod\\\" = \\\"100\\\";\\n\\t\\\"signing-status\\\" = \\\"0\\\";\\n}\",\"purchaseToken\":\"\",\"transactionId\":\"1000000124182611\",\"productId\":\"" + productId + "\"}";
            PurchaseSucceeded(fakeTransaction);
        }

        public override void Purchase(InAppPurchaseProduct product)
        {
            // The product object adds nothing here; the purchase goes through its identifier.
            Purchase(product.ProductIdentifier);
        }

        public override void Restore() { }

        public override void Consume(InAppPurchaseTransaction transaction)
        {
            // Nothing is consumed; ConsumeDelay reports success for this transaction's id after
            // the delay.
            StartCoroutine(ConsumeDelay(transaction.TransactionId));
        }

        public override void ValidatePurchase(string transactionId)
        {
            // No receipt is checked; the id passed in is echoed back after the delay.
            StartCoroutine(ValidatePurchaseDelay(transactionId));
        }

        public override void PurchaseDone() { }

        #region Methods

        private IEnumerator ValidatePurchaseDelay(string transactionId)
        {
            // WaitForSeconds counts scaled game time, so a Time.timeScale of 0 holds the callback
            // back.
            yield return new UnityEngine.WaitForSeconds(5);
            PurchaseValidationSucceeded(transactionId);
        }

        private IEnumerator ConsumeDelay(string transactionId)
        {
            yield return new UnityEngine.WaitForSeconds(5);
            ConsumeSucceeded(transactionId);
        }

        #endregion
    }
}
