/*
 * Serves getTicket by resolving a location code to its open ticket through one
 * GetTicketDataFromLocationCode bus request. It rejects the two unusable cases with localized
 * OperationExceptions and maps the rest into the reply that getTableOrder also returns. The print
 * preview becomes either an EscPos or an image preview object.
 */
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.SmartMenu.DTOs;

namespace CALVILIO.POS.Server.SmartMenu.Operations
{
    [OperationType("getTicket")]
    public class GetTicketOperation : SmartMenuOperation<GetTicketOperation.RequestPayload, GetTicketOperation.ResponsePayload>
    {
        public GetTicketOperation(IBus bus, IMessageFactory messageFactory)
            : base(bus, messageFactory)
        {            
        }
       
        protected override ResponsePayload GetResult(RequestPayload requestPayload)
        {
            var locationCode = requestPayload.LocationCode;
            // The callback copies the location code into the request before it is sent.
            var response = Process<GetTicketDataFromLocationCodeRequest, GetTicketDataFromLocationCodeResponse>(x => x.LocationCode = locationCode);
                        
            // A TicketId of 0 means no ticket was found for the location. It is checked before
            // IsEmpty, so a missing ticket is reported as deleted or closed rather than as empty.
            if (response.TicketId == 0)
            {
                throw new OperationException(Localize.Text(Msg.MSG_TICKET_HAS_BEEN_DELETED_OR_CLOSED_BY_ANOTHER_USER));
            }

            if (response.IsEmpty)
            {
                throw new OperationException(Localize.Text(Msg.MSG_TICKET_IS_EMPTY));
            }

            // AmountToPay is the pending amount, not the ticket total. TicketId uses GUID format N
            // and Currency is always EUR.
            return new GetTicketOperation.ResponsePayload
            {
                TicketId = response.TicketGlobalId.ToString("N"),                
                CanRegisterTip = response.CanRegisterTip,
                CanSplitPayments = response.CanSplitPayments,
                AmountToPay = response.PendingAmount,
                Currency = "EUR",
                Preview = response.PrintPreview.TemplateType == PrintTemplateType.EscPos 
                            ? EscPosPreview(response.PrintPreview) : ImagePreview(response.PrintPreview)
            };            
        }

        /// <summary>
        /// Unlike the shopping cart variant, these helpers take a single preview DTO instead of an
        /// array.
        /// </summary>
        private static PreviewSMDTO EscPosPreview(PrintPreviewDTO preview)
        {
            return new EscPosPreviewSMDTO
            {
                NumberOfColumns = preview.EscPosNumberOfColumns,
                Data = preview.EscPosPreview
            };
        }

        private static PreviewSMDTO ImagePreview(PrintPreviewDTO preview)
        {
            return new ImagePreviewSMDTO
            {
                Base64Images = preview.RdlBase64Images
            };
        }

        public class RequestPayload : IRequestPayload<ResponsePayload>
        {
            public string LocationCode { get; set; }
        }

        /// <summary>
        /// Reply shape shared by getTicket and getTableOrder.
        /// </summary>
        public class ResponsePayload : IResponsePayload
        {
            public string TicketId { get; set; }            
            public bool CanRegisterTip { get; set; }
            public decimal AmountToPay { get; set; }            
            public string Currency { get; set; }
            public PreviewSMDTO Preview { get; set; }
            public bool CanSplitPayments { get; set; }
        }
    }
}
