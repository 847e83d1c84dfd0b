/*
 * Asks for the card transactions of one ticket by integer id; unlike the neighbouring messages it
 * has no TypeScriptMessage attribute.
 */
namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;

using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable // Disable all warnings

public class GetCardTransactionFromTicketRequest : AbstractMessage
{
    public int TicketId { get; set; }

    public GetCardTransactionFromTicketRequest()
    {
        TicketId = 0;
    }
}
