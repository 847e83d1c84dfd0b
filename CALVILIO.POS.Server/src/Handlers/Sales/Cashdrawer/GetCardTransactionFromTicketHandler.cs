/*
 * Returns the card transactions recorded on a ticket's payments, with the ticket loaded through
 * the repository's read-only getter. Payments whose transaction equals the CardTransaction.Null
 * sentinel are skipped. Each remaining payment becomes a DTO with transaction id, XML details and
 * transaction type.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    public class GetCardTransactionFromTicketHandler : AutoCommitMessageHandler<GetCardTransactionFromTicketRequest>
    {
        private readonly ITicketRepository repository;

        public GetCardTransactionFromTicketHandler(ITicketRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetCardTransactionFromTicketRequest request)
        {
            var ticket = repository.GetForReadOnly(request.TicketId);

            // The Where is deferred, so Any and Select below each enumerate the payments again.
            var cardPayments = ticket
                .Payments
                .Where(x => x.CardTransaction != Domain.Documents.CardTransaction.Null);

            return new GetCardTransactionFromTicketResponse
            {
                CardTransactions = cardPayments.Any() 
                    ? cardPayments.Select(x => new CardTransactionDTO
                    { 
                        TransactionId = x.CardTransaction.TransactionId,
                        XmlDetails = x.CardTransaction.XmlDetails,
                        TransactionType = x.CardTransaction.TransactionType
                    }).ToArray()
                    : new CardTransactionDTO[0]
            };
        }
    }
}
