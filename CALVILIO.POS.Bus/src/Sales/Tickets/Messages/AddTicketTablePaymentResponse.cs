/*
 * Response with no fields of its own, so only what AbstractMessage defines travels with it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using System.Data.SqlTypes;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class AddTicketTablePaymentResponse : AbstractMessage
    {
        public AddTicketTablePaymentResponse()
        {
        }
    }
}
