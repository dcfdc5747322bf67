/*
 * Receipt operations, each returning the raw RestResponse. ReceiptClient reports its failures as
 * StatusCode 0 responses instead of throwing them.
 */
using Clients.PayMe.Models;
using RestSharp;

namespace Clients.PayMe.Interfaces
{
    public interface IReceiptClient
    {
        RestResponse<PayMeResponce> CancelReceipt(string receiptId);
        RestResponse<PayMeResponce> CheckReceipt(string receiptId);
        RestResponse<PayMeResponce> CreateReceipt(string orderId, decimal amount, ReceiptDetail detail);
        RestResponse<PayMeResponce> GetReceipt(string receiptId);
        RestResponse<PayMeResponce> SendSmsInvoice(string receiptId, string phone);
        RestResponse<PayMeResponce> SetFiscalData(string ChequeId, FiscalData fiscalRegisterData);
    }
}
