/*
 * Detail block sent under "detail" when a receipt is created.
 */
using System.Collections.Generic;
using Clients.PayMe.Enums;
using Newtonsoft.Json;

namespace Clients.PayMe.Models
{
    public class ReceiptDetail
    {
        [JsonProperty("receipt_type")]
        public ReceiptType ReceiptType { get; set; }
        [JsonProperty("items")]
        public List<ReceiptItem> Items { get; set; }
    }
}
