/*
 * Serves getTableOrder by reading a shopping cart already held in the cart cache, keyed by the
 * ticket's GUID, and returning it in the same reply shape as getTicket. Nothing is sent over the
 * bus and the cart is left in the cache; PlaceOrderOperation removes it once the order is created.
 */
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.SmartMenu.DTOs;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.SmartMenu.Operations
{
    [OperationType("getTableOrder")]
    public class GetShoppingCartOperation : SmartMenuOperation<GetShoppingCartOperation.RequestPayload, GetTicketOperation.ResponsePayload>
    {
        private readonly IShoppingCartProvider cache;

        public GetShoppingCartOperation(IBus bus, IMessageFactory messageFactory, IShoppingCartProvider cache)
            : base(bus, messageFactory)
        {
            this.cache = cache;
        }

        /// <summary>
        /// Returns false for a null id. A non-null id that is not a GUID makes Guid.Parse throw
        /// FormatException instead of returning false.
        /// </summary>
        private bool IsInCache(string ticketId)
        {
            return ticketId != null && cache.Contains(Guid.Parse(ticketId));
        }

        protected override GetTicketOperation.ResponsePayload GetResult(RequestPayload requestPayload)
        {
            var ticketId = requestPayload.TicketId;

            // A missing cart becomes a localized OperationException, unlike the plain
            // InvalidOperationException that PlaceOrderOperation throws.
            if (!IsInCache(ticketId))
            {
                throw new OperationException(Localize.Text(Msg.MSG_TABLE_ORDER_NOT_FOUND));
            }

            var shoppingCart = cache.Get(Guid.Parse(ticketId));

            // TicketId uses format N, which is 32 hex digits without hyphens, and Currency is
            // always EUR. The preview shape follows the template type: EscPos gives a column count
            // and data, and anything else gives Base64 images.
            return new GetTicketOperation.ResponsePayload
            {
                TicketId = shoppingCart.Order.GlobalId.ToString("N"),                
                CanRegisterTip = shoppingCart.CanRegisterTip,
                CanSplitPayments = shoppingCart.CanSplitPayments,
                AmountToPay = shoppingCart.AmountToPay,
                Currency = "EUR",
                Preview = shoppingCart.Preview.TemplateType == PrintTemplateType.EscPos 
                                ? EscPosPreview(shoppingCart.Preview.AsArray()) 
                                : ImagePreview(shoppingCart.Preview.AsArray())
            };
        }

        /// <summary>
        /// Only the first preview element is read; First throws InvalidOperationException if the
        /// array is empty.
        /// </summary>
        private static PreviewSMDTO EscPosPreview(Bus.Printing.DTOs.PrintPreviewDTO[] previews)
        {
            return new EscPosPreviewSMDTO
            {
                NumberOfColumns = previews.First().EscPosNumberOfColumns,
                Data = previews.First().EscPosPreview
            };
        }

        private static PreviewSMDTO ImagePreview(Bus.Printing.DTOs.PrintPreviewDTO[] previews)
        {
            return new ImagePreviewSMDTO
            {
                Base64Images = previews.First().RdlBase64Images
            };
        }

        public class RequestPayload : IRequestPayload<GetTicketOperation.ResponsePayload>
        {
            public string TicketId { get; set; }
        }
    }
}
