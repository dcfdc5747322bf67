/*
 * Params shared by all methods. The fields other than id are omitted when null, so each call sends
 * only what it sets.
 */
using Newtonsoft.Json;

namespace Clients.PayMe.Models
{
    public class BodyParams
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("phone", NullValueHandling = NullValueHandling.Ignore)]
        public string Phone { get; set; }
        /// <summary>
        /// Nullable, so "not sent" differs from a zero amount.
        /// </summary>
        [JsonProperty("amount", NullValueHandling = NullValueHandling.Ignore)]
        public int? Amount { get; set; }
        [JsonProperty("account", NullValueHandling = NullValueHandling.Ignore)]
        public Account Account { get; set; }
        [JsonProperty("detail", NullValueHandling = NullValueHandling.Ignore)]
        public ReceiptDetail Detail { get; set; }
        [JsonProperty("fiscal_data", NullValueHandling = NullValueHandling.Ignore)]
        public FiscalData FiscalData { get; set; }
    }
}
