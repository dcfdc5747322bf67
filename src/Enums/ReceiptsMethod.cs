/*
 * Operation selectors; GetMethodName turns each into the wire method name.
 */
namespace Clients.PayMe.Enums
{
    public enum ReceiptsMethod
    {
        Create,
        Pay,
        Send,
        Cancel,
        Check,
        Get,
        SetFiscalData
    }
}
