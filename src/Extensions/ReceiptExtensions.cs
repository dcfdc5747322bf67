/*
 * Builds a receipt's pay link from its Id through the IPayMeConfig overload.
 */
using System;
using Clients.PayMe.Interfaces;
using Clients.PayMe.Models;

namespace Clients.PayMe.Extensions
{
    public static class ReceiptExtensions
    {
        public static string GetPayLink(this Receipt receipt, IPayMeConfig payMeConfig)
        {
            // A null receipt throws here. A null Id still yields a link ending in a slash.
            if (receipt == null) throw new ArgumentNullException(nameof(receipt));
            return payMeConfig.GetPayLink(receipt.Id);
        }
    }
}
