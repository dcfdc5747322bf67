/*
 * Adds an X-Auth header, built from the configured cash register id and password, to outgoing
 * requests; BaseClient installs it as its RestClient's authenticator.
 */
using System;
using System.Threading.Tasks;
using Clients.PayMe.Extensions;
using Clients.PayMe.Interfaces;
using RestSharp;
using RestSharp.Authenticators;
using Serilog;

namespace Clients.PayMe.Base
{
    public class Authenticator : IAuthenticator
    {
        private const string AuthHeaderName = "X-Auth";
        private readonly ILogger _logger;
        private readonly IPayMeConfig _payMeConfig;

        public Authenticator(IPayMeConfig payMeConfig, ILogger logger)
        {
            _payMeConfig = payMeConfig;
            _logger = logger;
        }

        /// <summary>
        /// Never throws. If the client or request is null, nothing is done. If building the header
        /// fails (for example, the config is null), the error is logged and the request goes on
        /// without the header. AddOrUpdateHeader replaces an existing X-Auth header instead of
        /// adding a second one.
        /// </summary>
        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            if (client == null || request == null) return new ValueTask();
            try
            {
                request.AddOrUpdateHeader(AuthHeaderName, _payMeConfig.GetXAuthValue());
                return new ValueTask();
            }
            catch (Exception ex)
            {
                _logger?.Error(ex, ex.Message);
                return new ValueTask();
            }

        }
    }
}
