/*
 * Marks one purchase invoice as accounted for a requesting user. The user's right to handle the
 * invoice is checked first, then the invoice is loaded and its Account step is run. An audit event
 * is then recorded, and the updated invoice is returned mapped for editing. Process is overridden
 * rather than Handle, so any transaction handling belongs to the base class.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class AccountPurchaseInvoiceHandler : AutoCommitMessageHandler<AccountPurchaseInvoiceRequest>
    {
        private readonly IPurchaseInvoiceRepository repository;
        private readonly IPurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper mapper;
        private readonly IAuditEventDAO audit;
        private readonly IWarehouseDocumentService service;

        public AccountPurchaseInvoiceHandler(IPurchaseInvoiceRepository repository
                                            , IPurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper mapper
                                            , IAuditEventDAO audit
                                            , IWarehouseDocumentService service)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.audit = audit;
            this.service = service;
        }

        protected override AbstractMessage Process(AccountPurchaseInvoiceRequest request)
        {
            // The permission check runs before the invoice is loaded. A user without rights is
            // stopped before any domain change is made.
            service.AssertUserCanHandlePurchaseInvoice(request.Sender.UserId.Value, request.PurchaseInvoiceId);

            var invoice = repository.FindById(request.PurchaseInvoiceId);

            invoice.Account();

            // The audit text and details are built after Account has run, so they describe the
            // invoice in its accounted state.
            audit.Register(Audit.Event(AuditEventType.PurchaseInvoice_Account, request)
                    .Text(Msg.MSG_PURCHASE_INVOICE_ACCOUNTED, Audit.String(invoice))
                    .Details(Audit.Details(invoice)));

            return new AccountPurchaseInvoiceResponse
            {
                Data = mapper.Map(invoice, request.Sender.UserId.Value)
            };
        }
    }
}
