/*
 * Request and response pair. The request lists ticket ids and the response returns a
 * PrintPreviewDTO, a type from the Printing DTO namespace rather than the Tickets one.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Printing.DTOs;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetPreparationSummaryPreviewRequest : AbstractMessage
    {
        public GetPreparationSummaryPreviewRequest()
        {
            // TicketIds starts zero-length, so an unfilled request names no tickets rather than
            // holding null.
            this.TicketIds = new int[0];
        }

        public int[] TicketIds { get; set; }
    }

    [TypeScriptMessage]
    public class GetPreparationSummaryPreviewResponse : AbstractMessage
    {
        public GetPreparationSummaryPreviewResponse()
        {
            // Preview is created empty, so it is non-null on a new response until the sender
            // replaces it.
            this.Preview = new PrintPreviewDTO();
        }

        public PrintPreviewDTO Preview { get; set; }
    }
}
