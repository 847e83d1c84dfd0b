/*
 * Returns an invoice preview for a ticket, with flags saying whether it can become a standard
 * invoice or be sent by email. GetResult passes the id string unchanged in one bus request. It
 * then converts the printing preview into one of two shapes: ESC/POS data with its column count,
 * or Base64 images for any other template type.
 */
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Server.SmartMenu.DTOs;

namespace CALVILIO.POS.Server.SmartMenu.Operations
{
    [CALVILIO.POS.Server.SmartMenu.OperationType("{3E5C7B99-B464-49F5-903F-78F4508AAEBD}")]
    public class GetInvoicePreviewOperation : SmartMenuOperation<GetInvoicePreviewOperation.RequestPayload, GetInvoicePreviewOperation.ResponsePayload>
    {
        public class RequestPayload : IRequestPayload<ResponsePayload>
        {
            public string TicketGlobalId { get; set; }
        }

        public class ResponsePayload : IResponsePayload
        {
            public string TicketId { get; set; }
            public PreviewSMDTO Preview { get; set; }
            public bool CanBeConvertedToStandard { get; set; }
            public string Reason { get; set; }
            public bool CanBeSentByEmail { get; set; }
        }

        public GetInvoicePreviewOperation(IBus bus, IMessageFactory messageFactory) : base(bus, messageFactory)
        {
        }

        protected override ResponsePayload GetResult(RequestPayload requestPayload)
        {
            string globalId = requestPayload.TicketGlobalId;
            GetInvoicePreviewByTicketGlobalIdResponse response = Process<GetInvoicePreviewByTicketGlobalIdRequest, GetInvoicePreviewByTicketGlobalIdResponse>(x =>
            {
                x.TicketGlobalId = globalId;
            });

            // TicketId echoes the requested string exactly as given, with no parsing or
            // reformatting.
            return new ResponsePayload
            {
                TicketId = globalId,
                CanBeConvertedToStandard = response.CanBeConvertedToStandard,
                Reason = response.Reason,
                Preview = response.Preview.TemplateType == PrintTemplateType.EscPos ? EscPosPreview(response.Preview) : ImagePreview(response.Preview),
                CanBeSentByEmail = response.CanBeSentByEmail
            };
        }

        /// <summary>
        /// Chosen only for the EscPos template type; carries the printer column count along with
        /// the preview data.
        /// </summary>
        static PreviewSMDTO EscPosPreview(PrintPreviewDTO preview)
        {
            return new EscPosPreviewSMDTO
            {
                NumberOfColumns = preview.EscPosNumberOfColumns,
                Data = preview.EscPosPreview
            };
        }

        /// <summary>
        /// Used for every template type other than EscPos, carrying the RdlBase64Images from the
        /// printing preview.
        /// </summary>
        static PreviewSMDTO ImagePreview(PrintPreviewDTO preview)
        {
            return new ImagePreviewSMDTO
            {
                Base64Images = preview.RdlBase64Images
            };
        }
    }
}
