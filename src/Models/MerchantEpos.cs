/*
 * Merchant and terminal identifiers nested under a merchant's "epos" key.
 */
using Newtonsoft.Json;

namespace Clients.PayMe.Models
{
    public class MerchantEpos
    {
        [JsonProperty("merchantId")]
        public string MerchantId { get; set; }
        [JsonProperty("terminalId")]
        public string TerminalId { get; set; }
    }
}
