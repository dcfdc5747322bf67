// Stand-in for the receipts server, which can't be reached here: a JSON-RPC endpoint at {address}api
// on HttpListener, written from what ReceiptClient, BodyBuilder and the models send and read. It keeps
// receipts in memory, accepts one cash register's X-Auth, and never pays a receipt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Clients.PayMe.Stubs
{
    /// <summary>
    /// Listens on an http://127.0.0.1:port/ address and answers one request at a time.
    /// </summary>
    public class ReceiptsServer : IDisposable
    {
        /// <summary>
        /// Only these two states are ever set. A receipt goes from created to canceled and is never
        /// paid, unlike on the real server, so no paid state can be reached here.
        /// </summary>
        private const int StateCreated = 0;
        private const int StateCanceled = 50;
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _xAuth;
        private readonly Dictionary<string, JObject> _receipts = new Dictionary<string, JObject>();

        public ReceiptsServer(string address, string cashRegisterId, string cashRegisterPassword)
        {
            _listener.Prefixes.Add(address);
            _xAuth = $"{cashRegisterId}:{cashRegisterPassword}";
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                using (var response = context.Response)
                {
                    if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath.TrimEnd('/') != "/api")
                    {
                        response.StatusCode = 404;
                        continue;
                    }
                    JObject request;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        request = JObject.Parse(reader.ReadToEnd());
                    }
                    var reply = new JObject { ["jsonrpc"] = "2.0", ["id"] = request["id"] };
                    try
                    {
                        if (context.Request.Headers["X-Auth"] != _xAuth) throw new RpcError(-32504, "Insufficient privileges");
                        reply["result"] = Call((string)request["method"], (JObject)request["params"] ?? new JObject());
                    }
                    catch (RpcError error)
                    {
                        reply["error"] = new JObject { ["code"] = error.Code, ["message"] = error.Message };
                    }
                    var bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                    response.ContentType = "application/json";
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        private JObject Call(string method, JObject parameters)
        {
            if (method == "receipts.create")
            {
                var account = new JArray();
                foreach (var property in ((JObject)parameters["account"] ?? new JObject()).Properties())
                {
                    account.Add(new JObject
                    {
                        ["name"] = property.Name,
                        ["title"] = property.Name,
                        ["value"] = property.Value,
                        ["main"] = account.Count == 0
                    });
                }
                var created = new JObject
                {
                    ["_id"] = Guid.NewGuid().ToString("N"),
                    ["state"] = StateCreated,
                    ["amount"] = parameters["amount"],
                    ["account"] = account
                };
                _receipts[(string)created["_id"]] = created;
                return new JObject { ["receipt"] = created };
            }

            var id = (string)parameters["id"];
            if (id == null || !_receipts.TryGetValue(id, out var receipt)) throw new RpcError(-31602, "Receipt not found");
            switch (method)
            {
                // Only answers success. No message is sent and the phone number is not read,
                // whereas the real server sends the invoice by SMS.
                case "receipts.send":
                    return new JObject { ["success"] = true };
                case "receipts.set_fiscal_data":
                    receipt["fiscal_data"] = parameters["fiscal_data"];
                    return new JObject { ["success"] = true };
                case "receipts.cancel":
                    receipt["state"] = StateCanceled;
                    return new JObject { ["receipt"] = receipt };
                case "receipts.check":
                    return new JObject { ["state"] = receipt["state"] };
                case "receipts.get":
                    return new JObject { ["receipt"] = receipt };
                default:
                    throw new RpcError(-32601, "Method not found");
            }
        }

        private class RpcError : Exception
        {
            public RpcError(int code, string message) : base(message)
            {
                Code = code;
            }

            public int Code { get; }
        }
    }
}
