/*
 * Fiscal data sent with the set-fiscal-data call.
 */
using Newtonsoft.Json;

namespace Clients.PayMe.Models
{
    public class FiscalData
    {
        /// <summary>
        /// The int fields StatusCode and ReceiptId are always written and are 0 when unset.
        /// </summary>
        [JsonProperty("status_code")]
        public int StatusCode { get; set; }
        [JsonProperty("terminal_id")]
        public string TerminalId { get; set; }
        [JsonProperty("receipt_id")]
        public int ReceiptId { get; set; }
        [JsonProperty("date")]
        public string Date { get; set; }
        [JsonProperty("fiscal_sign")]
        public string FiscalSign { get; set; }
        [JsonProperty("qr_code_url")]
        public string QrCodeUrl { get; set; }
        /// <summary>
        /// Defaults to "accepted" unless the caller assigns another value.
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; } = "accepted";
    }
}
