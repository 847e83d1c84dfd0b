/*
 * Request message that names one ticket by its global Guid id.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetDocumentPreviewRequest : AbstractMessage
    {
        public GetDocumentPreviewRequest()
        {
            // Starts as Guid.Empty until a caller sets the ticket id.
            TicketGlobalId = Guid.Empty;
        }
        public Guid TicketGlobalId { get; set; }
    }
}
