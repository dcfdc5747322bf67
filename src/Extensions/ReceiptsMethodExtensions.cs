/*
 * Maps each ReceiptsMethod member to the dotted method name that BodyBuilder puts in the envelope.
 */
using Clients.PayMe.Enums;

namespace Clients.PayMe.Extensions
{
    public static class ReceiptsMethodExtensions
    {
        private const string NameCreateMethod = "receipts.create";
        private const string NamePayMethod = "receipts.pay";
        private const string NameSendMethod = "receipts.send";
        private const string NameCancelMethod = "receipts.cancel";
        private const string NameCheckMethod = "receipts.check";
        private const string NameGetMethod = "receipts.get";
        private const string NameSetFiscalDataMethod = "receipts.set_fiscal_data";
        public static string GetMethodName(this ReceiptsMethod receiptsMethod)
        {
            switch(receiptsMethod)
            {
                case ReceiptsMethod.Create: return NameCreateMethod;
                case ReceiptsMethod.Pay: return NamePayMethod;
                case ReceiptsMethod.Send: return NameSendMethod;
                case ReceiptsMethod.Cancel: return NameCancelMethod;
                case ReceiptsMethod.Check: return NameCheckMethod;
                case ReceiptsMethod.Get: return NameGetMethod;
                case ReceiptsMethod.SetFiscalData: return NameSetFiscalDataMethod;
                // A value outside the declared members, such as a cast integer, gives an empty
                // method name instead of throwing. A new member needs its own case here, or its
                // requests go out with an empty method.
                default: return string.Empty;
            }
        }
    }

}
