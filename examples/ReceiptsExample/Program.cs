/*
 * Runs the receipt calls once, in order, against the server named in a settings file, and prints
 * one line per step. Every step after creation needs the created receipt's id, so nothing else
 * runs if creation gives no receipt. Print turns each response into either an error message or the
 * step's values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Clients.PayMe.Clients;
using Clients.PayMe.Extensions;
using Clients.PayMe.Models;
using Newtonsoft.Json;
using RestSharp;
using Serilog;

namespace Clients.PayMe.Examples
{
    /// <summary>
    /// Usage: ReceiptsExample settings.json orderId amount phone
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Expects all four arguments. If one is missing, the indexing throws before any
            // request is sent.
            var config = JsonConvert.DeserializeObject<PayMeConfig>(File.ReadAllText(args[0]));
            var client = new ReceiptClient(config, new LoggerConfiguration().CreateLogger());
            // The dot is the decimal separator, whatever the machine's locale.
            var amount = decimal.Parse(args[2], CultureInfo.InvariantCulture);
            // The item price is in hundredths, and the cast truncates: 12.34 gives 1234, and
            // 12.345 also gives 1234.
            var detail = new ReceiptDetail()
            {
                Items = new List<ReceiptItem>()
                {
                    new ReceiptItem() { Title = "Order " + args[1], Price = (int)(amount * 100), Count = 1 }
                }
            };

            var created = client.CreateReceipt(args[1], amount, detail);
            // A transport failure or an RPC error leaves Data or Result null. Then receipt is null
            // and the steps after creation are skipped.
            var receipt = created.Data?.Result?.Receipt;
            Print("create", created, $"id {receipt?.Id}, state {receipt?.State}, amount {receipt?.Amount}");
            if (receipt == null) return;

            var sent = client.SendSmsInvoice(receipt.Id, args[3]);
            Print("send", sent, $"success {sent.Data?.Result?.Success}");
            // The fiscal receipt number is fixed at 1, and the date is the current local time.
            var fiscal = client.SetFiscalData(receipt.Id, new FiscalData() { ReceiptId = 1, Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
            Print("set fiscal data", fiscal, $"success {fiscal.Data?.Result?.Success}");
            var check = client.CheckReceipt(receipt.Id);
            Print("check", check, $"state {check.Data?.Result?.State}");
            var got = client.GetReceipt(receipt.Id);
            Print("get", got, $"id {got.Data?.Result?.Receipt?.Id}, amount {got.Data?.Result?.Receipt?.Amount}");
            Console.WriteLine($"pay link: {receipt.GetPayLink(config)}");
            var canceled = client.CancelReceipt(receipt.Id);
            Print("cancel", canceled, $"state {canceled.Data?.Result?.Receipt?.State}");
            // Checked a second time so the printed state can be compared with the one from before
            // the cancel.
            check = client.CheckReceipt(receipt.Id);
            Print("check", check, $"state {check.Data?.Result?.State}");
        }

        private static void Print(string step, RestResponse<PayMeResponce> response, string values)
        {
            // An RPC error message wins. The transport message is used only when no body was read.
            // Otherwise the values are printed, even if some of them are blank.
            var error = response.Data?.Error?.Message ?? (response.Data == null ? response.ErrorMessage : null);
            Console.WriteLine($"{step}: {error ?? values}");
        }
    }
}
