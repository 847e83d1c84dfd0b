/*
 * Request to print the tickets whose ids are in TicketIds; the array starts empty, not null.
 */
namespace CALVILIO.POS.Bus.Printing.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class PrintTicketRequest : AbstractMessage
    {
        public PrintTicketRequest()
        {
            TicketIds = new int[0];
        }

        public int[] TicketIds { get; set; }
    }
}
