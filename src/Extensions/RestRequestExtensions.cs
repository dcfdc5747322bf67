/*
 * Overloads that add a query parameter only when a value is present, formatting each type
 * differently.
 */
using System;
using Newtonsoft.Json;
using RestSharp;

namespace Clients.PayMe.Extensions
{
    public static class RestRequestExtensions
    {
        private const string PayMeDateFormat = "yyyy-MM-dd";
        public static RestRequest AddQueryParameterIfNotNull(this RestRequest request, string name, string value)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            // Skips only null; an empty string is still added.
            if (value == null) { return request; }

            return request.AddQueryParameter(name, value);
        }

        public static RestRequest AddQueryParameterIfNotNull(this RestRequest request, string name, object value)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            if (value == null) { return request; }

            // Non-string values are added as JSON text: 5 becomes "5", and a string passed as
            // object gets quotes around it.
            return request.AddQueryParameter(name, JsonConvert.SerializeObject(value));
        }

        /// <summary>
        /// DateTime and DateTimeOffset are value types, so these overloads always add the
        /// parameter. They keep only year, month and day and drop the time; a DateTimeOffset is
        /// formatted in its own offset, not converted to UTC.
        /// </summary>
        public static RestRequest AddQueryParameterIfNotNull(this RestRequest request, string name, DateTime value)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            return request.AddQueryParameter(name, value.ToString(PayMeDateFormat));
        }

        public static RestRequest AddQueryParameterIfNotNull(this RestRequest request, string name, DateTimeOffset value)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            return request.AddQueryParameter(name, value.ToString(PayMeDateFormat));
        }
    }
}
