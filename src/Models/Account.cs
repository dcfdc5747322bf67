/*
 * Account block in create params. ReceiptClient fills all three fields with one order id.
 */
using Newtonsoft.Json;

namespace Clients.PayMe.Models
{
    public class Account
    {
        [JsonProperty("order_id")]
        public string OrderId { get; set; }
        [JsonProperty("loan_id")]
        public string LoanId { get; set; }
        [JsonProperty("paymentId")]
        public string PaymentId { get; set; }
    }
}
