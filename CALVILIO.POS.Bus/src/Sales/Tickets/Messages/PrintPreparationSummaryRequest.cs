/*
 * Request message carrying an int array of ticket ids, which the constructor sets to an empty
 * array instead of null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class PrintPreparationSummaryRequest : AbstractMessage
    {
        public PrintPreparationSummaryRequest()
        {
            TicketIds = new int[0];
        }

        public int[] TicketIds { get; set; }
    }
}
