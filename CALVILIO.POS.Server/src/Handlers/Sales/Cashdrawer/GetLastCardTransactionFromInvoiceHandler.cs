/*
 * Returns the card transactions the invoice reports through GetClosingCardTransactions, as DTOs
 * with transaction id and XML details. Unlike the ticket handler, it does not copy the transaction
 * type. An invoice with no such transactions yields an empty array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    public class GetLastCardTransactionFromInvoiceHandler : AutoCommitMessageHandler<GetLastCardTransactionFromInvoiceRequest>
    {
        public GetLastCardTransactionFromInvoiceHandler(IInvoiceRepository invoiceRepository)
        {
            this.invoiceRepository = invoiceRepository;
        }

        private readonly IInvoiceRepository invoiceRepository;

        protected override AbstractMessage Process(GetLastCardTransactionFromInvoiceRequest request)
        {
            var invoice = invoiceRepository.FindById(request.InvoiceId);
            // The invoice decides which card transactions count as closing ones. This handler only
            // converts them into DTOs.
            var payments = invoice.GetClosingCardTransactions();

            return new GetLastCardTransactionFromInvoiceResponse
            {
                CardTransactions = payments.Any()
                    ? payments.Select(x => new CardTransactionDTO
                        {
                            TransactionId = x.CardTransaction.TransactionId,
                            XmlDetails = x.CardTransaction.XmlDetails
                        }).ToArray()
                    : new CardTransactionDTO[0]
            };
        }
    }
}
