/*
 * Settings read by the authenticator, the base client and the pay-link builder.
 */
namespace Clients.PayMe.Interfaces
{
    public interface IPayMeConfig
    {
        string CashRegisterId { get; set; }
        string CashRegisterPassword { get; set; }
        string Server { get; set; }
    }
}
