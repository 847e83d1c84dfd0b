/*
 * Returns the card transactions of a ticket as an array, empty rather than null when none are set;
 * it also lacks the TypeScriptMessage attribute.
 */
namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

#pragma warning disable // Disable all warnings

public class GetCardTransactionFromTicketResponse : AbstractMessage
{
    public CardTransactionDTO[] CardTransactions { get; set; }
    public GetCardTransactionFromTicketResponse()
    {
        CardTransactions = new CardTransactionDTO[0];
    }
}
