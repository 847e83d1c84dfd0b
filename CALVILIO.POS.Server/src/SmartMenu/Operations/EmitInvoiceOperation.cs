/*
 * Converts an existing ticket into a standard invoice for the given customer and reports whether
 * it worked. GetResult parses the hyphen-free ticket id and copies each customer field into the
 * bus DTO. It then sends one conversion request and maps the outcome back, formatting the returned
 * id the same way.
 */
using System;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Server.SmartMenu.DTOs;

namespace CALVILIO.POS.Server.SmartMenu.Operations
{
    [CALVILIO.POS.Server.SmartMenu.OperationType("{821F5770-E298-4259-B471-76516F8A0DE7}")]
    public class EmitInvoiceOperation : SmartMenuOperation<EmitInvoiceOperation.RequestPayload, EmitInvoiceOperation.ResponsePayload>
    {
        public class RequestPayload : IRequestPayload<ResponsePayload>
        {
            public string TicketGlobalId { get; set; }
            public InvoiceCustomerSMDTO CustomerData { get; set; }
        }

        public class ResponsePayload : IResponsePayload
        {
            public string TicketGlobalId { get; set; }
            public bool Success { get; set; }
            public string Reason { get; set; }
        }

        public EmitInvoiceOperation(IBus bus, IMessageFactory messageFactory) : base(bus, messageFactory)
        {
        }

        protected override ResponsePayload GetResult(RequestPayload requestPayload)
        {
            string globalId = requestPayload.TicketGlobalId;
            ConvertToStandardInvoiceFromSmartMenuResponse response = Process<ConvertToStandardInvoiceFromSmartMenuRequest, ConvertToStandardInvoiceFromSmartMenuResponse>(x =>
            {
                // ParseExact with "N" accepts only 32 hex digits without hyphens or braces, the
                // form CreateShoppingCartOperation returns; any other layout throws
                // FormatException.
                x.TicketGlobalId = Guid.ParseExact(globalId, "N");
                // Customer data is required, since every field is read straight from CustomerData.
                x.Customer = new SmartMenuInvoiceCustomerDTO
                {
                    CIF = requestPayload.CustomerData.CIF,
                    Email = requestPayload.CustomerData.Email,
                    Name = requestPayload.CustomerData.Name,
                    Address = requestPayload.CustomerData.Address,
                    City = requestPayload.CustomerData.City,
                    ZipCode = requestPayload.CustomerData.ZipCode,
                    Region = requestPayload.CustomerData.Region,
                    Phone = requestPayload.CustomerData.Phone,
                    CountryCode = requestPayload.CustomerData.CountryCode
                };
            });

            // A failed conversion comes back as Success false with ErrorMessage as Reason rather
            // than as an exception; bus error responses are already thrown inside Process.
            return new ResponsePayload { TicketGlobalId = response.TicketGlobalId.ToString("N"), Success = response.Success, Reason = response.ErrorMessage };
        }
    }
}
