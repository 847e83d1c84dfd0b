/*
 * Request and response pair, each carrying a TicketDivisionDTO. The request also holds an integer
 * part count. Both constructors create the DTO empty, so Division is non-null on new instances of
 * either class.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class DivideEvenlyTicketDivisionRequest : AbstractMessage
    {
        public DivideEvenlyTicketDivisionRequest()
        {
            this.Division = new TicketDivisionDTO();
            // NumberOfParts starts at 0; nothing in this class checks its value or range, so a
            // sender must set it explicitly.
            this.NumberOfParts = 0;
        }

        public TicketDivisionDTO Division { get; set; }

        public int NumberOfParts { get; set; }
    }

    [TypeScriptMessage]
    public class DivideEvenlyTicketDivisionResponse : AbstractMessage
    {
        public DivideEvenlyTicketDivisionResponse()
        {
            this.Division = new TicketDivisionDTO();
        }

        public TicketDivisionDTO Division { get; set; }
    }
}
