/*
 * A single line item in a receipt's detail.
 */
using Newtonsoft.Json;

namespace Clients.PayMe.Models
{
    public class ReceiptItem
    {
        [JsonProperty("title")]
        public string Title { get; set; }
        /// <summary>
        /// Price, Count and VatPercent are plain ints and are 0 when unset.
        /// </summary>
        [JsonProperty("price")]
        public int Price { get; set; }
        [JsonProperty("count")]
        public int Count { get; set; }
        [JsonProperty("code")]
        public string Code { get; set; }
        [JsonProperty("vat_percent")]
        public int VatPercent { get; set; }
        [JsonProperty("package_code")]
        public string PackageCode { get; set; }
        /// <summary>
        /// Discount and Voucher are nullable, so "not set" differs from zero.
        /// </summary>
        [JsonProperty("discount")]
        public int? Discount { get; set; }
        [JsonProperty("voucher")]
        public int? Voucher { get; set; }
    }
}
