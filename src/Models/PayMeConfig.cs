/*
 * Configuration loadable from JSON (snake-case keys) or XML (elements named after the properties).
 */
using Clients.PayMe.Interfaces;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Clients.PayMe.Models
{
    public class PayMeConfig : IPayMeConfig
    {
        [JsonProperty("server")]
        [XmlElement]
        public string Server { get; set; }
        [JsonProperty("cash_register_id")]
        [XmlElement]
        public string CashRegisterId { get; set; }
        [JsonProperty("cash_register_password")]
        [XmlElement]
        public string CashRegisterPassword { get; set; }

        /// <summary>
        /// Each read builds a new instance with fixed server and credential values, so changing one
        /// copy leaves later reads untouched.
        /// </summary>
        public static PayMeConfig Default
        {
            get
            {
                return new PayMeConfig()
                {
                    Server = "https://checkout.paycom.uz",
                    CashRegisterId = "_",
                    CashRegisterPassword = "_"
                };
            }
        }
    }
}
