/*
 * Response returning a SaleDTO. The constructor creates an empty one, so Sale is non-null until a
 * sender replaces it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class AddTicketPaymentsResponse : AbstractMessage
    {
        public AddTicketPaymentsResponse()
        {
            this.Sale = new SaleDTO();
        }

        public SaleDTO Sale { get; set; }
    }
}
