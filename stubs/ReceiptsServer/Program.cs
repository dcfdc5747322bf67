using System;
using System.Threading;

namespace Clients.PayMe.Stubs
{
    /// <summary>
    /// Starts the stand-in receipts server: [address] [cash register id] [cash register password].
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            var server = new ReceiptsServer(address,
                args.Length > 1 ? args[1] : "example-register",
                args.Length > 2 ? args[2] : "example-password");
            server.Start();
            Console.WriteLine($"Stand-in receipts server listening on {address}");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
