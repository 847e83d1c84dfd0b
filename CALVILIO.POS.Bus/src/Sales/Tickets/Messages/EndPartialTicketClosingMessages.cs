/*
 * Request and response pair. The request carries two ticket ids, an array of ClosingQuantityDTO
 * and an optional companion count. The response adds no members of its own.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class EndPartialTicketClosingRequest : AbstractMessage
    {
        public EndPartialTicketClosingRequest()
        {
            this.OriginalTicketId = 0;
            this.ClosingTicketId = 0;
            // ClosingQuantities starts as a zero-length array rather than null, so iterating it on
            // a new request yields nothing.
            this.ClosingQuantities = new ClosingQuantityDTO[0];
            // Null here is distinct from 0. Because the property is an int?, a sender can leave it
            // unset instead of stating a count of zero.
            this.OriginalTableCompanions = null;
        }

        public int OriginalTicketId { get; set; }

        public int ClosingTicketId { get; set; }

        public ClosingQuantityDTO[] ClosingQuantities { get; set; }

        public int? OriginalTableCompanions { get; set; }
    }

    [TypeScriptMessage]
    public class EndPartialTicketClosingResponse : AbstractMessage
    {
        public EndPartialTicketClosingResponse()
        {
        }
    }
}
