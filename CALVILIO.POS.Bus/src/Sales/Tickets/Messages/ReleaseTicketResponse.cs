/*
 * Response message with one flag, HasBeenDeletedOrCancelled, which the constructor sets to false.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class ReleaseTicketResponse : AbstractMessage
    {
        public ReleaseTicketResponse()
        {
            HasBeenDeletedOrCancelled = false;
        }

        public bool HasBeenDeletedOrCancelled { get; set; }
    }
}
