/*
 * Asks the bus to render a ticket's document as PDF and returns the bytes.
 */
using System;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

namespace CALVILIO.POS.Server.SmartMenu.Operations
{
    [OperationType("getInvoiceAsPdf")]
    public class GetDocumentAsPdfOperation : SmartMenuOperation<GetDocumentAsPdfOperation.RequestPayload, GetDocumentAsPdfOperation.ResponsePayload>
    {
        public class RequestPayload : IRequestPayload<ResponsePayload>
        {
            public string TicketId { get; set; }
        }

        public class ResponsePayload : IResponsePayload
        {
            /// <summary>
            /// Raw PDF bytes copied from the response content.
            /// </summary>
            public byte[] Base64Pdf { get; set; }
        }

        public GetDocumentAsPdfOperation(IBus bus, IMessageFactory messageFactory) : base(bus, messageFactory)
        {
        }

        protected override ResponsePayload GetResult(RequestPayload requestPayload)
        {
            GenerateSmartMenuDocumentPdfResponse res = Process<GenerateSmartMenuDocumentPdfRequest, GenerateSmartMenuDocumentPdfResponse>(x =>
            {
                // The Guid string constructor accepts hyphenated, hyphen-free and braced layouts,
                // so the id returned on cart creation works; other strings throw FormatException.
                x.TicketGlobalId = new Guid(requestPayload.TicketId);
            });

            return new ResponsePayload { Base64Pdf = res.Content };
        }
    }
}
