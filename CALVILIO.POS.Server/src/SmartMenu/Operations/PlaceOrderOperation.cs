/*
 * Turns a cached shopping cart into a real order. It looks up the cart by ticket GUID, sends
 * CreateOrderFromSmartMenu with the cart's order and any payment data, removes the cart from the
 * cache and returns the id of the final ticket.
 */
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.SmartMenu.DTOs;
using System;

namespace CALVILIO.POS.Server.SmartMenu.Operations
{
    [OperationType("{8A55DFD7-75DB-4170-AF19-BA21EDFB45ED}")]
    public class PlaceOrderOperation : SmartMenuOperation<PlaceOrderOperation.RequestPayload, PlaceOrderOperation.ResponsePayload>
    {
        private readonly IShoppingCartProvider cache;

        public PlaceOrderOperation(IBus bus, IMessageFactory messageFactory, IShoppingCartProvider cache) 
            : base(bus, messageFactory)
        {
            this.cache = cache;
        }

        protected override ResponsePayload GetResult(RequestPayload requestPayload)
        {   
            // A TicketId that is not a GUID throws FormatException here, before the cache is
            // consulted.
            var ticketGlobalId = Guid.Parse(requestPayload.TicketId);

            if (!cache.Contains(ticketGlobalId))
            {
                throw new InvalidOperationException("No existe el ticket con Id {0} en la cache".F(ticketGlobalId));
            }

            var shoppingCart = cache.Get(ticketGlobalId);

            var response = Process<CreateOrderFromSmartMenuRequest, CreateOrderFromSmartMenuResponse>(x =>
            {
                // Payment counts only when UPay or Adyen transaction data is present. Without it,
                // PaidAmount and TipAmount are sent as 0 whatever the client sent, so a paid
                // amount of 20 and a tip of 2 with no transaction data become 0 and 0.
                var needsPayment = requestPayload.TransactionData != null || requestPayload.AdyenTransactionData != null;

                x.Order = shoppingCart.Order;
                x.PaidAmount = needsPayment ? requestPayload.PaidAmount : 0;
                x.TipAmount = needsPayment ? requestPayload.TipAmount : 0;
                // Each transaction block is converted independently, so both are forwarded if both
                // are present.
                x.UPayTransactionData = requestPayload.TransactionData != null
                                            ? requestPayload.TransactionData.ToSmartMenuTransactionDataDTO()
                                            : null;
                x.AdyenTransactionData = requestPayload.AdyenTransactionData != null
                                            ? requestPayload.AdyenTransactionData.ToSmartMenuTransactionDataDTO()
                                            : null;
            });

            // Reached only after Process returns. If order creation throws, the cart stays cached
            // and the same TicketId can be tried again.
            cache.Remove(ticketGlobalId);
                    
            return new ResponsePayload
            {
                FinalTicketId = response.FinalTicketId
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
            public string FinalTicketId { get; set; }            
        }
    }
}
