/*
 * Tests the client parts that work without a receipts server: pay links, settings read from JSON
 * and XML, the query parameter helpers and the Base64 helpers. It also tests what the receipt
 * calls return when a server answers with something that is not HTTP. That last test runs a raw
 * TCP listener on a background thread and counts connections, which gives the number of tries each
 * call makes. Config is shared and only read.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Clients.PayMe.Clients;
using Clients.PayMe.Extensions;
using Clients.PayMe.Models;
using Newtonsoft.Json;
using RestSharp;
using Serilog;
using Xunit;

namespace Clients.PayMe.Tests
{
    /// <summary>
    /// The jobs that need no receipts server, and the no-reply path of the receipts jobs.
    /// </summary>
    public class OfflineJobsTests
    {
        /// <summary>
        /// The path and the non-default port let the pay-link test show that the scheme, host and
        /// port are kept while "/some/path" is dropped.
        /// </summary>
        private static readonly PayMeConfig Config = new PayMeConfig()
        {
            Server = "https://pay.example.test:8443/some/path",
            CashRegisterId = "register",
            CashRegisterPassword = "secret"
        };

        [Fact]
        public void PayLinkIsBuiltFromTheServersSchemeAndAuthority()
        {
            Assert.Equal("https://pay.example.test:8443/r1", new Receipt() { Id = "r1" }.GetPayLink(Config));
            Assert.Equal("https://pay.example.test:8443/r2", Config.GetPayLink("r2"));
            // A null receipt throws instead of producing a link.
            Assert.Throws<ArgumentNullException>(() => ((Receipt)null).GetPayLink(Config));
        }

        [Fact]
        public void SettingsReadFromJsonAndXmlAgree()
        {
            // JSON uses snake_case names and XML uses the property names. Both must fill the same
            // properties, and "id" with "pw" gives the X-Auth value "id:pw".
            var json = JsonConvert.DeserializeObject<PayMeConfig>(
                "{\"server\":\"http://127.0.0.1:5080\",\"cash_register_id\":\"id\",\"cash_register_password\":\"pw\"}");
            var xml = (PayMeConfig)new XmlSerializer(typeof(PayMeConfig)).Deserialize(new StringReader(
                "<PayMeConfig><Server>http://127.0.0.1:5080</Server><CashRegisterId>id</CashRegisterId>" +
                "<CashRegisterPassword>pw</CashRegisterPassword></PayMeConfig>"));

            foreach (var config in new[] { json, xml })
            {
                Assert.Equal("http://127.0.0.1:5080", config.Server);
                Assert.Equal("id:pw", config.GetXAuthValue());
            }
        }

        [Fact]
        public void QueryParametersFollowEachOverloadsRule()
        {
            // The null string and the null object add no parameter. The array becomes the JSON
            // text "[1,2]", and "a b" is stored unencoded.
            var request = new RestRequest()
                .AddQueryParameterIfNotNull("text", "a b")
                .AddQueryParameterIfNotNull("none", (string)null)
                .AddQueryParameterIfNotNull("nothing", (object)null)
                .AddQueryParameterIfNotNull("list", new[] { 1, 2 })
                .AddQueryParameterIfNotNull("day", new DateTime(2026, 3, 4, 23, 59, 0))
                .AddQueryParameterIfNotNull("offset", new DateTimeOffset(2026, 3, 5, 1, 0, 0, TimeSpan.FromHours(5)));

            Assert.Equal("a b", request.Parameters.TryFind("text").Value);
            Assert.Null(request.Parameters.TryFind("none"));
            Assert.Null(request.Parameters.TryFind("nothing"));
            Assert.Equal("[1,2]", request.Parameters.TryFind("list").Value);
            // The local date is kept without any shift: 23:59 on 4 March stays "2026-03-04".
            Assert.Equal("2026-03-04", request.Parameters.TryFind("day").Value);
            // The offset's own date is used: 01:00 at +05:00 on 5 March is 20:00 on 4 March in
            // UTC, yet the value is "2026-03-05".
            Assert.Equal("2026-03-05", request.Parameters.TryFind("offset").Value);
            Assert.Throws<ArgumentNullException>(() => ((RestRequest)null).AddQueryParameterIfNotNull("a", "b"));
        }

        [Fact]
        public void Base64RoundTripsUtf8AndRejectsBadInput()
        {
            // The Cyrillic letters and the euro sign make this fail if anything other than UTF-8
            // is used in either direction.
            Assert.Equal("0J/RgNC40LLQtdGCIOKCrA==", "Привет €".EncodeBase64());
            Assert.Equal("Привет €", "0J/RgNC40LLQtdGCIOKCrA==".DecodeBase64());
            // Input that is not Base64 throws rather than giving null.
            Assert.Throws<FormatException>(() => "not base64!".DecodeBase64());
        }

        [Fact]
        public void NoReplyComesBackAsStatusZeroAfterTheCallsTries()
        {
            // Port 0 lets the system choose a free port, which is read back for the client's
            // Server.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var connections = 0;
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var socket = listener.AcceptSocket();
                        // Counted before the reply is sent, so the count is up to date by the time
                        // the client has its response.
                        Interlocked.Increment(ref connections);
                        // A reply that is not HTTP, so the client neither gets a status nor retries by itself.
                        socket.Send(Encoding.ASCII.GetBytes("no http\r\n\r\n"));
                        // Ending the send side marks the end of the reply. Reading until the
                        // client closes (Receive returns 0) lets the connection close from the
                        // client's side, and a reset from the client is ignored.
                        socket.Shutdown(SocketShutdown.Send);
                        try
                        {
                            while (socket.Receive(new byte[1024]) > 0)
                            {
                            }
                        }
                        catch (SocketException)
                        {
                        }
                        socket.Close();
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
            var client = new ReceiptClient(new PayMeConfig()
            {
                Server = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}",
                CashRegisterId = "id",
                CashRegisterPassword = "pw"
            }, new LoggerConfiguration().CreateLogger());

            try
            {
                // The expected number of connections per call equals its number of tries, counting
                // one connection per try: one for send and check, two for set fiscal data and
                // cancel.
                var calls = new (Func<RestResponse<PayMeResponce>> call, int expected)[]
                {
                    (() => client.SendSmsInvoice("r1", "998901234567"), 1),
                    (() => client.SetFiscalData("r1", new FiscalData()), 2),
                    (() => client.CancelReceipt("r1"), 2),
                    (() => client.CheckReceipt("r1"), 1)
                };
                foreach (var (call, expected) in calls)
                {
                    var before = connections;
                    var response = call();
                    // Status 0 with an exception is the shape SafeExecute returns after its last
                    // failed try.
                    Assert.Equal(0, (int)response.StatusCode);
                    Assert.NotNull(response.ErrorException);
                    Assert.Equal(expected, connections - before);
                }

                // A null id is not thrown to the caller. It comes back inside a status-0 response
                // as an ArgumentNullException.
                var nullId = client.CheckReceipt(null);
                Assert.Equal(0, (int)nullId.StatusCode);
                Assert.IsType<ArgumentNullException>(nullId.ErrorException);
            }
            finally
            {
                // Stopping the listener makes AcceptSocket throw, which ends the background thread
                // through the outer catch.
                listener.Stop();
            }
        }
    }
}
