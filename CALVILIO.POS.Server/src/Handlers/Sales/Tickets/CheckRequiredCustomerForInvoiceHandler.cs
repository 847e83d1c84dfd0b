/*
 * Checks whether the tickets of an invoice, its customer and the payments about to be added meet
 * the customer rules of the payment methods. It reuses the static
 * CheckRequiredCustomerForTicketsHandler.CheckRequiredCustomer. The invoice is loaded by id, and
 * every ticket id it holds is loaded read-only. The new payments are turned into collect amounts
 * for the invoice's POS, and the check's result is returned unchanged in the response.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Domain.Documents;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    using System.Linq;

    public class CheckRequiredCustomerForInvoiceHandler : AutoCommitMessageHandler<CheckRequiredCustomerForInvoiceRequest>
    {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly ITicketRepository ticketRepository;
        private readonly ICustomerRepository customerRepository;
        private readonly ICollectAmountFactory paymentMapper;
        public CheckRequiredCustomerForInvoiceHandler(IInvoiceRepository invoiceRepository, 
            ICustomerRepository customerRepository, ITicketRepository ticketRepository,
            ICollectAmountFactory paymentMapper)
        {
            this.invoiceRepository = invoiceRepository;
            this.customerRepository = customerRepository;
            this.ticketRepository = ticketRepository;
            this.paymentMapper = paymentMapper;
        }

        protected override AbstractMessage Process(CheckRequiredCustomerForInvoiceRequest request)
        {
            var invoice = this.invoiceRepository.FindById(request.InvoiceId);
            // The customer is reloaded through the customer repository from the invoice's customer
            // id rather than taken from the invoice reference. When the invoice has no customer,
            // null is passed.
            var customer = invoice.Customer != null ? this.customerRepository.FindById(invoice.Customer.Id) : null;

            // Tickets are read-only here because the shared check only reads their payments to
            // find methods that require a customer.
            var result =
                CheckRequiredCustomerForTicketsHandler.CheckRequiredCustomer(
                    invoice.GetTicketIds().Select(x => this.ticketRepository.GetForReadOnly(x)).ToArray(), customer, this.paymentMapper.Create(invoice.Pos, request.NewPayments));

            return new CheckRequiredCustomerForInvoiceResponse() { Result = result };
        }
    }
}
