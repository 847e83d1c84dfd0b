/*
 * Targets one line of one ticket by its two ids and carries the note text to attach. Both ids
 * default to 0 and Note to an empty string.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class AddTicketLineNoteRequest : AbstractMessage
    {
        public AddTicketLineNoteRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
            Note = string.Empty;
        }

        public int TicketId { get; set; }

        public int TicketLineId { get; set; }

        public string Note { get; set; }
    }
}
