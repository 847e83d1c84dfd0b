/*
 * Replaces the buyer customer on an existing invoice. Process loads the invoice, maps the incoming
 * DTO to a BuyerCustomer, sets it on the invoice and writes an audit entry naming the invoice and
 * the buyer.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class SetInvoiceBuyerCustomerHandler : AutoCommitMessageHandler<SetInvoiceBuyerCustomerRequest>
    {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IMapper<BuyerCustomerDTO, BuyerCustomer> mapper;
        private readonly IAuditEventDAO auditory;

        public SetInvoiceBuyerCustomerHandler(IInvoiceRepository invoiceRepository,
                                              IMapper<BuyerCustomerDTO, BuyerCustomer> mapper,
                                              IAuditEventDAO auditory)
        {
            this.invoiceRepository = invoiceRepository;
            this.mapper = mapper;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SetInvoiceBuyerCustomerRequest request)
        {
            var invoice = this.invoiceRepository.FindById(request.InvoiceId);
            
            // There is no id 0 branch here. The DTO is always mapped and assigned, and the audit
            // always uses the assignment text.
            var buyerCustomer = this.mapper.Map(request.Customer);

            invoice.SetBuyerCustomer(buyerCustomer);

            // The audit entry is filed under the invoice's first ticket global id. First throws if
            // the invoice reports no ticket ids, so in that case no entry is registered.
            auditory.Register(Audit.Event(AuditEventType.Invoice_SetCustomer, request, invoice.GetTicketGlobalIds().First()).
                    Text(Res.Msg.MSG_CUSTOMER_ASSIGNED_TO_INVOICE, Audit.String(invoice), Audit.String(buyerCustomer)));

            return new SetInvoiceBuyerCustomerResponse();
        }
    }
}
