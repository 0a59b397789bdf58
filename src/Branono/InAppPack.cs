/*
 * Describes one in-app purchase pack read from a JSON object, either parsed from text or passed in
 * already parsed. FromJson overwrites every property and rebuilds Products on each call.
 */
using Boomlagoon.JSON;
using System;
using System.Collections.Generic;

namespace Branono
{
	public class InAppPack
	{
		/// <summary>
		/// Leaves all properties at their defaults, with Products null, until FromJson is called.
		/// </summary>
		public InAppPack ()
		{
		}

        public InAppPack(string jsonString)
        {
            FromJsonString(jsonString);
        }

        public InAppPack(JSONObject json)
        {
            FromJson(json);
        }

        public int Index { get; protected set; }
        public string Name { get; protected set; }
        public string ProductId { get; protected set; }
        public Dictionary<string, int> Products { get; protected set; }
        public bool Consumable { get; protected set; }
        public bool Top { get; protected set; }
        public string Discount { get; protected set; }
        public string AbGroup { get; protected set; }
        public int InsightsId { get; protected set; }

        public void FromJson(JSONObject json)
        {
            Index = (int) json["index"].Number;
            Name = json["name"].Str;
            ProductId = json["product_id"].Str;
            Products = new Dictionary<string, int>();
            // Maps each key of the "products" object to an integer value; the cast truncates any
            // fractional number.
            foreach (KeyValuePair<string, JSONValue> product in json["products"].Obj)
            {
                Products.Add(product.Key, (int) product.Value.Number);
            }
            // Flags arrive as strings, so only the exact text "1" counts as true.
            Consumable = json["consumable"].Str == "1";
            Top = json["top"].Str == "1";
            Discount = json["discount"].Str;
            AbGroup = json["ab"].Str;
            // The id arrives as a string; Convert.ToInt32 throws on non-numeric text.
            InsightsId = Convert.ToInt32(json["insights_id"].Str);
        }

        public void FromJsonString(string jsonString)
        {
            FromJson(JSONObject.Parse(jsonString));
        }
	}
}
