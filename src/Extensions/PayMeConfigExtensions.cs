/*
 * Derives values from IPayMeConfig: the X-Auth header text for the authenticator, and a pay link
 * for a receipt.
 */
using System;
using Clients.PayMe.Interfaces;

namespace Clients.PayMe.Extensions
{
    public static class PayMeConfigExtensions
    {
        public static string GetXAuthValue(this IPayMeConfig payMeConfig)
        {
            if (payMeConfig == null) throw new ArgumentNullException(nameof(payMeConfig));

            // Joins id and password with a colon: id 42 with password p gives "42:p". A null field
            // becomes empty text and does not throw.
            return $"{payMeConfig.CashRegisterId}:{payMeConfig.CashRegisterPassword}";
        }

        /// <summary>
        /// Keeps only the scheme and authority (host plus any non-default port) of Server, drops
        /// its path and query, then appends the receipt id after a slash. The link is also written
        /// to the console.
        /// </summary>
        public static string GetPayLink(this IPayMeConfig payMeConfig, string receiptId)
        {
            var uri = new Uri(payMeConfig.Server);

            var link = $"{uri.Scheme}://{uri.Authority}/{receiptId}";
            Console.WriteLine(link);
            return link;
        }
    }
}
