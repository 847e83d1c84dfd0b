/*
 * Response that holds card transactions as an array, so more than one entry can be returned. The
 * array starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    public class GetLastCardTransactionFromInvoiceResponse : AbstractMessage
    {
        public GetLastCardTransactionFromInvoiceResponse()
        {
            CardTransactions = new CardTransactionDTO[]{};
        }

        public CardTransactionDTO[] CardTransactions { get; set; }
    }
}
