namespace Clients.PayMe.Enums
{
    /// <summary>
    /// Has a single member, CancelOrPay, with value 0; ReceiptDetail uses it.
    /// </summary>
    public enum ReceiptType
    {
        CancelOrPay
    }
}
