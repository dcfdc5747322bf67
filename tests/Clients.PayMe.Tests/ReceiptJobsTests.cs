using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Clients.PayMe.Clients;
using Clients.PayMe.Enums;
using Clients.PayMe.Models;
using Clients.PayMe.Stubs;
using Serilog;
using Xunit;

namespace Clients.PayMe.Tests
{
    /// <summary>
    /// The receipts jobs through ReceiptClient, against the stand-in receipts server on a free port.
    /// </summary>
    public class ReceiptJobsTests : IDisposable
    {
        private readonly ReceiptsServer _server;
        private readonly PayMeConfig _config;
        private readonly ReceiptClient _client;

        public ReceiptJobsTests()
        {
            // A probe listener finds a free port and is stopped at once so that HttpListener can
            // bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // HttpListener prefixes must end with a slash, while the client's Server is given
            // without one.
            _server = new ReceiptsServer($"http://127.0.0.1:{port}/", "register", "secret");
            _server.Start();
            // Same id and password as the server, so the X-Auth header matches. The config is kept
            // as a field because one test changes it after the client is built.
            _config = new PayMeConfig() { Server = $"http://127.0.0.1:{port}", CashRegisterId = "register", CashRegisterPassword = "secret" };
            _client = new ReceiptClient(_config, new LoggerConfiguration().CreateLogger());
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private Receipt Create()
        {
            var detail = new ReceiptDetail() { Items = new List<ReceiptItem>() { new ReceiptItem() { Title = "Tea", Price = 1234, Count = 1 } } };
            // Nothing here checks for null, so a failed create ends the test with a
            // NullReferenceException.
            return _client.CreateReceipt("order-7", 12.34m, detail).Data.Result.Receipt;
        }

        [Fact]
        public void CreateSendsTheAmountInHundredthsAndTheAccount()
        {
            var receipt = Create();

            Assert.False(string.IsNullOrEmpty(receipt.Id));
            Assert.Equal(ReceiptState.Created, receipt.State);
            // 12.34 is sent and the receipt reports 1234, its amount in hundredths.
            Assert.Equal(1234, receipt.Amount);
            // The order id is expected as the account entry named "order_id".
            Assert.Equal("order-7", receipt.Account.Single(a => a.Name == "order_id").Value);
        }

        [Fact]
        public void SendBySmsSucceedsForAKnownReceiptOnly()
        {
            var receipt = Create();

            Assert.True(_client.SendSmsInvoice(receipt.Id, "998901234567").Data.Result.Success);
            var unknown = _client.SendSmsInvoice("no-such-receipt", "998901234567");
            // An unknown id gives an RPC error and no result, not a failed HTTP reply.
            Assert.NotNull(unknown.Data.Error);
            Assert.Null(unknown.Data.Result);
        }

        [Fact]
        public void SetFiscalDataSucceeds()
        {
            var receipt = Create();

            Assert.True(_client.SetFiscalData(receipt.Id, new FiscalData() { ReceiptId = 5, FiscalSign = "sign" }).Data.Result.Success);
        }

        [Fact]
        public void CheckAndGetSeeTheReceiptAndCancelChangesItsState()
        {
            var receipt = Create();

            Assert.Equal(ReceiptState.Created, _client.CheckReceipt(receipt.Id).Data.Result.State);
            var got = _client.GetReceipt(receipt.Id).Data.Result.Receipt;
            Assert.Equal(receipt.Id, got.Id);
            Assert.Equal(1234, got.Amount);
            // The state returned by cancel and by the later check must both be Canceled, because
            // the server changes its stored receipt in place.
            Assert.Equal(ReceiptState.Canceled, _client.CancelReceipt(receipt.Id).Data.Result.Receipt.State);
            Assert.Equal(ReceiptState.Canceled, _client.CheckReceipt(receipt.Id).Data.Result.State);
        }

        [Fact]
        public void WrongCredentialsAreRefused()
        {
            var receipt = Create();
            // Changed after the client was built; the test expects the change to reach the next
            // request's X-Auth.
            _config.CashRegisterPassword = "wrong";

            var refused = _client.GetReceipt(receipt.Id);
            Assert.NotNull(refused.Data.Error);
            Assert.Null(refused.Data.Result);
        }
    }
}
