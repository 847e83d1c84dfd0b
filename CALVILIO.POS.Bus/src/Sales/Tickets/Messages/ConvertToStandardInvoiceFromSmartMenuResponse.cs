/*
 * Response carrying a ticket Guid, a Success flag and an ErrorMessage. The defaults are
 * Guid.Empty, false and an empty string, and like its request it lacks the TypeScriptMessage
 * attribute.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    public class ConvertToStandardInvoiceFromSmartMenuResponse : AbstractMessage
    {
        public ConvertToStandardInvoiceFromSmartMenuResponse()
        {
            this.Success = false;
            this.ErrorMessage = string.Empty;
            this.TicketGlobalId = Guid.Empty;
        }

        public Guid TicketGlobalId { get; set; }
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
    }
}
