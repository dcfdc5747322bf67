/*
 * Sends each receipt operation as a POST to the single api resource; operations differ only by the
 * method name and params in the JSON envelope that BodyBuilder builds. Every method follows the
 * same steps: build the request, build the body, execute it through the inherited RestClient, and
 * turn any exception thrown in the try into a synthesized response. That response has StatusCode 0
 * with ErrorException and ErrorMessage set, so callers must inspect the returned object rather
 * than catch. All calls share the base client's authenticator, serializer and options.
 */
using System;
using Clients.General.Extensions;
using Clients.PayMe.Base;
using Clients.PayMe.Enums;
using Clients.PayMe.Interfaces;
using Clients.PayMe.Models;
using LazyCache;
using RestSharp;
using Serilog;

namespace Clients.PayMe.Clients
{
    public class ReceiptClient : BaseClient, IReceiptClient
    {
        private const string UriPathApi = "api";
        public ReceiptClient(IPayMeConfig payMeConfig, ILogger logger, IAppCache appCache = null) : base(payMeConfig, logger, appCache)
        {

        }

        /// <summary>
        /// Amount is sent as an int in hundredths: 12.345 becomes 1234.5 and is truncated to 1234.
        /// A decimal too large for int makes the cast throw OverflowException, which the catch
        /// turns into a StatusCode 0 response. The same orderId fills all three account fields.
        /// </summary>
        public RestResponse<PayMeResponce> CreateReceipt(string orderId, decimal amount, ReceiptDetail detail)
        {
            try
            {
                // Only this request sets its own Timeout, 60000 ms; the other methods set none on
                // their requests.
                var restRequest = new RestRequest()
                {
                    Resource = UriPathApi,
                    Method = Method.Post,
                    Timeout = (int)TimeSpan.FromMinutes(1).TotalMilliseconds
                };
                var body = new BodyBuilder()
                .SetMethod(ReceiptsMethod.Create)
                .SetParams(new BodyParams()
                {
                    Amount = (int)(amount * 100),
                    Detail = detail,
                    Account = new Models.Account()
                    {
                        OrderId = orderId,
                        LoanId = orderId,
                        PaymentId = orderId
                    }

                })
                .GetBody();
                restRequest.AddJsonBody(body);

                return RestClient.SafeExecute<PayMeResponce>(restRequest, Logger);
            }
            catch (Exception ex)
            {
                // The exception is logged at Information level. StatusCode 0 lets callers tell
                // this locally built failure apart from any HTTP status.
                Logger?.Information(ex, ex.Message);
                var response = new RestResponse<PayMeResponce>();
                response.StatusCode = 0;

                response.ErrorException = ex;
                response.ErrorMessage = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Params carry only id and phone. A null phone is left out of the JSON by its
        /// NullValueHandling setting.
        /// </summary>
        public RestResponse<PayMeResponce> SendSmsInvoice(string receiptId, string phone)
        {
            try
            {
                var restRequest = new RestRequest()
                {
                    Resource = UriPathApi,
                    Method = Method.Post
                };
                var body = new BodyBuilder()
                    .SetMethod(ReceiptsMethod.Send)
                    .SetParams(new BodyParams()
                    {
                        Id = receiptId,
                        Phone = phone
                    }).GetBody();
                restRequest.AddJsonBody(body);
                return RestClient.SafeExecute<PayMeResponce>(restRequest, Logger);
            }
            catch (Exception ex)
            {
                Logger?.Information(ex, ex.Message);
                var response = new RestResponse<PayMeResponce>();
                response.StatusCode = 0;

                response.ErrorException = ex;
                response.ErrorMessage = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Passes attempt: 2 to SafeExecute, as CancelReceipt does, while CreateReceipt and
        /// SendSmsInvoice leave it at its default.
        /// </summary>
        public RestResponse<PayMeResponce> SetFiscalData(string ChequeId, FiscalData fiscalData)
        {
            try
            {
                var restRequest = new RestRequest()
                {
                    Resource = UriPathApi,
                    Method = Method.Post
                };
                var body = new BodyBuilder()
                    .SetMethod(ReceiptsMethod.SetFiscalData)
                    .SetParams(new BodyParams()
                    {
                        FiscalData = fiscalData,
                        Id = ChequeId
                    }).GetBody();

                restRequest.AddJsonBody(body);
                return RestClient.SafeExecute<PayMeResponce>(restRequest, Logger, attempt: 2);
            }
            catch (Exception ex)
            {
                Logger?.Information(ex, ex.Message);
                var response = new RestResponse<PayMeResponce>();
                response.StatusCode = 0;

                response.ErrorException = ex;
                response.ErrorMessage = ex.Message;
                return response;
            }
        }


        /// <summary>
        /// Params carry only the receipt id, which is sent as given, even when null.
        /// </summary>
        public RestResponse<PayMeResponce> CancelReceipt(string receiptId)
        {
            try
            {
                var restRequest = new RestRequest()
                {
                    Resource = UriPathApi,
                    Method = Method.Post
                };
                var body = new BodyBuilder()
                    .SetMethod(ReceiptsMethod.Cancel)
                    .SetParams(new BodyParams()
                    {
                        Id = receiptId
                    }).GetBody();
                restRequest.AddJsonBody(body);
                return RestClient.SafeExecute<PayMeResponce>(restRequest, Logger, attempt: 2);
            }
            catch (Exception ex)
            {
                Logger?.Information(ex, ex.Message);
                var response = new RestResponse<PayMeResponce>();
                response.StatusCode = 0;

                response.ErrorException = ex;
                response.ErrorMessage = ex.Message;
                return response;
            }
        }

        public RestResponse<PayMeResponce> CheckReceipt(string receiptId)
        {
            try
            {
                // This is the only method that checks its argument. The ArgumentNullException is
                // thrown inside the try, so no request is sent and the caller still gets a
                // StatusCode 0 response.
                if (receiptId == null) throw new ArgumentNullException(nameof(receiptId));
                var restRequest = new RestRequest()
                {
                    Resource = UriPathApi,
                    Method = Method.Post
                };
                var body = new BodyBuilder()
                    .SetMethod(ReceiptsMethod.Check)
                    .SetParams(new BodyParams()
                    {
                        Id = receiptId
                    }).GetBody();
                restRequest.AddJsonBody(body);
                // Check and Get call Execute with the logger instead of SafeExecute.
                return RestClient.Execute<PayMeResponce>(restRequest, Logger);

            }
            catch (Exception ex)
            {
                Logger?.Information(ex, ex.Message);
                var response = new RestResponse<PayMeResponce>();
                response.StatusCode = 0;

                response.ErrorException = ex;
                response.ErrorMessage = ex.Message;
                return response;
            }
        }

        public RestResponse<PayMeResponce> GetReceipt(string receiptId)
        {
            try
            {
                var restRequest = new RestRequest()
                {
                    Resource = UriPathApi,
                    Method = Method.Post
                };
                var body = new BodyBuilder()
                .SetMethod(ReceiptsMethod.Get)
                .SetParams(new BodyParams()
                {
                    Id = receiptId
                }).GetBody();
                restRequest.AddJsonBody(body);
                return RestClient.Execute<PayMeResponce>(restRequest, Logger);
            }
            catch (Exception ex)
            {
                Logger?.Information(ex, ex.Message);
                var response = new RestResponse<PayMeResponce>();
                response.StatusCode = 0;

                response.ErrorException = ex;
                response.ErrorMessage = ex.Message;
                return response;
            }
        }
    }
}
