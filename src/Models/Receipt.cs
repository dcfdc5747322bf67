/*
 * Receipt as returned by the API, deserialized from snake-case keys.
 */
using Clients.PayMe.Enums;
using Newtonsoft.Json;
using System.Collections.ObjectModel;

namespace Clients.PayMe.Models
{
    public class Receipt
    {
        /// <summary>
        /// Id maps from the "_id" key; GetPayLink appends it to the server's scheme and authority.
        /// </summary>
        [JsonProperty("_id")]
        public string Id { get; set; }
        /// <summary>
        /// Numeric states bind to ReceiptState by value.
        /// </summary>
        [JsonProperty("state")]
        public ReceiptState State { get; set; }
        [JsonProperty("type")]
        public int Type { get; set; }
        [JsonProperty("external")]
        public bool External { get; set; }
        [JsonProperty("operation")]
        public int Operation { get; set; }
        [JsonProperty("error")]
        public PayMeError Error { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        /// <summary>
        /// An int, matching the hundredths that CreateReceipt sends.
        /// </summary>
        [JsonProperty("amount")]
        public int Amount { get; set; }
        [JsonProperty("commission")]
        public decimal Commission { get; set; }
        /// <summary>
        /// The account parameters as a read-only list of name, title and value entries.
        /// </summary>
        [JsonProperty("account")]
        public ReadOnlyCollection<AccountParam> Account { get; set; }
        [JsonProperty("merchant")]
        public Merchant Merchant { get; set; }
    }
}
