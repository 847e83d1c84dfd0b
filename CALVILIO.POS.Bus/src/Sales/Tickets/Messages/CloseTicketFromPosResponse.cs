/*
 * Response returning a SaleDTO, created empty in the constructor so Sale is non-null until
 * replaced.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CloseTicketFromPosResponse : AbstractMessage
    {
        public CloseTicketFromPosResponse()
        {
            this.Sale = new SaleDTO();
        }

        public SaleDTO Sale { get; set; }
    }
}
