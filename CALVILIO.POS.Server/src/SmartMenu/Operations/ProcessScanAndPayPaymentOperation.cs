/*
 * Serves closeTicket by recording a scan-and-pay payment against an existing ticket. It sends one
 * ProcessScanAndPayPayment request with the ticket GUID, the paid and tip amounts and any UPay or
 * Adyen transaction data. A printing failure during processing is logged as a warning and does not
 * fail the call, and the reply is always empty.
 */
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.SmartMenu.DTOs;
using log4net;
using System;

namespace CALVILIO.POS.Server.SmartMenu.Operations
{
    [OperationType("closeTicket")]
    public class ProcessScanAndPayPaymentOperation 
            : SmartMenuOperation<ProcessScanAndPayPaymentOperation.RequestPayload, ProcessScanAndPayPaymentOperation.ResponsePayload>
    {
        private readonly ILog log;

        public ProcessScanAndPayPaymentOperation(IBus bus, IMessageFactory messageFactory, IShoppingCartProvider cache, ILog log) 
            : base(bus, messageFactory)
        {
            this.log = log;
        }

        protected override ResponsePayload GetResult(RequestPayload requestPayload)
        {   
            try
            {
                // Only a request is sent; no response message is read.
                Process<ProcessScanAndPayPaymentRequest>(x =>
                {
                    // Parsed inside the callback, so a malformed TicketId throws FormatException
                    // while the request is being built.
                    x.TicketGlobalId = Guid.Parse(requestPayload.TicketId);
                    // Unlike PlaceOrderOperation, the amounts are forwarded even when no
                    // transaction data is present.
                    x.PaidAmount = requestPayload.PaidAmount;
                    x.TipAmount = requestPayload.TipAmount;
                    x.UPayTransactionData = requestPayload.TransactionData != null
                                                ? requestPayload.TransactionData.ToSmartMenuTransactionDataDTO()
                                                : null;
                    x.AdyenTransactionData = requestPayload.AdyenTransactionData != null
                                                ? requestPayload.AdyenTransactionData.ToSmartMenuTransactionDataDTO()
                                                : null;
                });
            }
            catch (PrintException ex)
            {
                // Only PrintException is caught here; any other failure propagates to the caller.
                log.WarnFormat("No se ha podido imprimir el pago realizado desde SmartMenu. {0}", ex.Message);
            }
            
            return new ResponsePayload
            {               
            };
        }

        public class RequestPayload : IRequestPayload<ResponsePayload>
        {
            public string TicketId { get; set; }
            public UPayTransactionDataSMDTO TransactionData { get; set; }
            public AdyenTransactionDataSMDTO AdyenTransactionData { get; set; }
            public decimal TipAmount { get; set; }
            public decimal PaidAmount { get; set; }
        }

        public class ResponsePayload : IResponsePayload
        {            
        }
    }
}
