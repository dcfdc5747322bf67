/*
 * Error details; without attributes, they bind by property name.
 */
namespace Clients.PayMe.Models
{
    public class PayMeError
    {
        public string Message { get; set; }
        public string Code { get; set; }
        public string Data { get; set; }
    }
}
