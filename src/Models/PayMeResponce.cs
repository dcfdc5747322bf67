/*
 * Response envelope: either Result or Error, with any absent part left null.
 */
using Clients.PayMe.Enums;

namespace Clients.PayMe.Models
{
    public class PayMeResponce
    {
        public string JsonRpc { get; set; }
        public string Id { get; set; }
        public PayMeResponceResult Result { get; set; }
        public PayMeError Error { get; set; }
    }

    /// <summary>
    /// Holds the receipt, the success flag and the state. Fields absent from a reply keep their
    /// defaults.
    /// </summary>
    public class PayMeResponceResult
    {
        public Receipt Receipt { get; set; }
        public bool Success { get; set; }
        public ReceiptState State { get; set; }
    }
}
