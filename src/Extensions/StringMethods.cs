/*
 * UTF-8 Base64 round-trip helpers.
 */
using System;
using System.Text;

namespace Clients.PayMe.Extensions
{
    public static class StringMethods
    {
        public static string EncodeBase64(this string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        /// <summary>
        /// Throws FormatException on text that is not valid Base64, and throws on null.
        /// </summary>
        public static string DecodeBase64(this string value)
        {
            byte[] data = Convert.FromBase64String(value);
            return Encoding.UTF8.GetString(data);
        }
    }
}
