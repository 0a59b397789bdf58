/*
 * Holds one store transaction: receipt type, transaction id, receipt, product id, purchase token
 * and signature. These six fields convert to and from a JSON object under fixed camel-case keys. A
 * validity flag is kept only in memory. InAppPurchaseTransactionsContainer builds one of these per
 * entry when it reads its JSON.
 */
using Boomlagoon.JSON;

namespace Branono
{
    public class InAppPurchaseTransaction
        : IJSONSerializable
    {
        #region Properties

        public string ReceiptType { get; set; }
        public string TransactionId { get; set; }
        public string Receipt { get; set; }
        public string ProductId { get; set; }

        public string PurchaseToken { get; set; }
        public string Signature { get; set; }

        /// <summary>
        /// ToJson does not write IsValid and FromJson does not read it, so the flag does not
        /// survive a JSON round trip.
        /// </summary>
        public bool IsValid { get; set; }

        #endregion

        #region Constructors

        public InAppPurchaseTransaction()
        {
            this.IsValid = false;
        }

        public InAppPurchaseTransaction(JSONObject json)
        {
            // Fields whose keys are missing from json stay null, and IsValid keeps the bool
            // default of false.
            this.FromJson(json);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Converts the receiptInformation object into a JSONObject.
        /// </summary>
        public JSONObject ToJson()
        {
            JSONObject json = new JSONObject();
            json.Add("receiptType", this.ReceiptType);
            json.Add("transactionId", this.TransactionId);
            json.Add("receipt", this.Receipt);
            json.Add("productId", this.ProductId);
            json.Add("purchaseToken", this.PurchaseToken);
            json.Add("signature", this.Signature);
            return json;
        }

        /// <summary>
        /// Converts a JSONObject into a receiptInformation.
        /// </summary>
        public void FromJson(JSONObject json)
        {
            if (json.ContainsKey("receiptType"))
            {
                this.ReceiptType = json["receiptType"].Str;
            }
            // Unlike the other fields, TransactionId is always overwritten, and it becomes null
            // when the key is missing.
            this.TransactionId = GetTransactionId(json);
            if (json.ContainsKey("receipt"))
            {
                this.Receipt = json["receipt"].Str;
            }
            if (json.ContainsKey("productId"))
            {
                this.ProductId = json["productId"].Str;
            }
            if (json.ContainsKey("purchaseToken"))
            {
                this.PurchaseToken = json["purchaseToken"].Str;
            }
            if (json.ContainsKey("signature"))
            {
                this.Signature = json["signature"].Str;
            }
        }

        public static string GetTransactionId(JSONObject json)
        {
            // Being static, this lets callers read the id from raw JSON without building a
            // transaction.
            return (json.ContainsKey("transactionId")) ? json["transactionId"].Str : null;
        }
        #endregion

    }
}
