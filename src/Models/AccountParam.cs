/*
 * One entry of a receipt's account list from responses. Main is false when the key is absent.
 */
using Newtonsoft.Json;

namespace Clients.PayMe.Models
{
    public class AccountParam
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
        [JsonProperty("main")]
        public bool Main { get; set; }
    }
}
