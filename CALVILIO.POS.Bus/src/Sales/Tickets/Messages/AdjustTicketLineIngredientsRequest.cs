/*
 * Request addressing one line of one ticket through the pair TicketId and TicketLineId, with
 * RemovedIngredientDTO entries from the Warehouse DTOs. Both ids start at 0 and the array starts
 * empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class AdjustTicketLineIngredientsRequest : AbstractMessage
    {
        public AdjustTicketLineIngredientsRequest()
        {
            this.TicketId = 0;
            this.TicketLineId = 0;
            this.RemovedIngredients = new RemovedIngredientDTO[0];
        }
        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
        public RemovedIngredientDTO[] RemovedIngredients { get; set; }
    }
}
