using System;
using RestSharp;
using Serilog;

namespace Clients.General.Extensions
{
    /// <summary>
    /// Synchronous sends for RestClient. The logger may be null.
    /// </summary>
    public static class RestClientExtensions
    {
        /// <summary>
        /// Sends once and returns RestSharp's response as it came; a reply that is not successful is
        /// logged.
        /// </summary>
        public static RestResponse<T> Execute<T>(this RestClient client, RestRequest request, ILogger logger)
        {
            var response = client.ExecuteAsync<T>(request).GetAwaiter().GetResult();
            if (!response.IsSuccessful)
            {
                logger?.Warning(response.ErrorException, "{Resource} replied {StatusCode}: {ErrorMessage}",
                    request.Resource, (int)response.StatusCode, response.ErrorMessage);
            }
            return response;
        }

        /// <summary>
        /// Sends at most attempt times, again while a try throws or gets no HTTP reply (StatusCode 0),
        /// and returns the first reply. Never throws: after the last failed try it returns a response
        /// with StatusCode 0 and the last exception.
        /// </summary>
        public static RestResponse<T> SafeExecute<T>(this RestClient client, RestRequest request, ILogger logger, int attempt = 1)
        {
            Exception error = null;
            for (var i = 1; i <= attempt; i++)
            {
                try
                {
                    var response = client.ExecuteAsync<T>(request).GetAwaiter().GetResult();
                    if (response.StatusCode != 0) return response;
                    error = response.ErrorException ?? new InvalidOperationException(response.ErrorMessage);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                logger?.Warning(error, "{Resource}: try {Try} of {Attempt} got no reply", request.Resource, i, attempt);
            }

            return new RestResponse<T>()
            {
                StatusCode = 0,
                ErrorException = error,
                ErrorMessage = error?.Message
            };
        }
    }
}
