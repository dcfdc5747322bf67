/*
 * Shared setup for the receipt client. It builds one RestClient from IPayMeConfig with the X-Auth
 * authenticator, Newtonsoft JSON and fixed timeout and redirect limits. Subclasses also get a
 * cache and an optional logger.
 */
using System;
using Clients.PayMe.Interfaces;
using LazyCache;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;
using System.Net;

namespace Clients.PayMe.Base
{
    public abstract class BaseClient
    {
        protected BaseClient(IPayMeConfig payMeConfig, ILogger logger = null, IAppCache appCache = null)
        {
            // This is a static ServicePointManager setting, so it changes the whole process and
            // not only this client.
            ServicePointManager.UseNagleAlgorithm = false;

            PayMeConfig = payMeConfig;
            Logger = logger;

            // new Uri throws when Server is null or not an absolute URI, so a bad config makes
            // construction fail. With ThrowOnDeserializationError off, a body that cannot be
            // deserialized is reported on the response instead of thrown.
            var options = new RestClientOptions()
            {
                BaseUrl = new Uri(PayMeConfig.Server),
                MaxTimeout = (int)TimeSpan.FromSeconds(5).TotalMilliseconds,
                FollowRedirects = true,
                MaxRedirects = 2,
                ThrowOnDeserializationError = false,
                Expect100Continue = true
            };
            RestClient = new RestClient(options)
            {
                Authenticator = new Authenticator(PayMeConfig, logger)
            };

            RestClient.UseNewtonsoftJson();
            AppCache = appCache ?? new CachingService();
        }

        public IPayMeConfig PayMeConfig { get; }
        /// <summary>
        /// The client can be swapped through this setter, but a replacement does not get the
        /// authenticator or the Newtonsoft serializer set up above.
        /// </summary>
        public RestClient RestClient { get; set; }
        public IAppCache AppCache { get; }
        public ILogger Logger { get; }
    }
}
