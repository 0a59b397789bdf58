using System.Collections.Generic;
using Boomlagoon.JSON;

namespace Branono
{
    public class InAppPurchaseTransactionsContainer
        : Dictionary<string, InAppPurchaseTransaction>
        , IJSONSerializable
    {
        #region Constructors

        public InAppPurchaseTransactionsContainer()
            : base() { }

        #endregion

        #region Methods

        /// <summary>
        /// Converts the receiptInformation object into a JSON object.
        /// </summary>
        public JSONObject ToJson()
        {
            JSONObject json = new JSONObject();
            // Convert as json
            foreach (KeyValuePair<string, InAppPurchaseTransaction> keyValue in this)
            {
                json[keyValue.Key] = keyValue.Value.ToJson();
            }
            return json;
        }

        /// <summary>
        /// Converts the receiptInformation object into a JSON string.
        /// </summary>
        public string ToJsonString()
        {
            return this.ToJson().ToString();
        }

        /// <summary>
        /// Converts a JSON object into a receiptInformation.
        /// </summary>
        public void FromJson(JSONObject json)
        {
            if (json == null) return;
            this.Clear();
            // Pass from json
            foreach (KeyValuePair<string, JSONValue> entry in json)
            {
                InAppPurchaseTransaction element = new InAppPurchaseTransaction(entry.Value.Obj);
                this.Add(entry.Key, element);
            }
        }

        /// <summary>
        /// Converts a JSON string into a receiptInformation.
        /// </summary>
        public void FromJsonString(string jsonString)
        {
            this.FromJson(JSONObject.Parse(jsonString));
        }

        #endregion
    }
}
