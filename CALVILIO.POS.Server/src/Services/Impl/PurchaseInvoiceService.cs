/*
 * Stores a purchase invoice and records an audit event for it. The save is flushed through the
 * current unit of work before the invoice's Updated call and the audit entry, so both follow the
 * database write.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using System;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class PurchaseInvoiceService : IPurchaseInvoiceService
    {
        private readonly IAuditEventDAO audit;
        private readonly IPurchaseInvoiceRepository repository;

        public PurchaseInvoiceService(IAuditEventDAO audit, IPurchaseInvoiceRepository repository)
        {
            this.audit = audit;
            this.repository = repository;
        }

        public void Add(CALVILIO.POS.Bus.Common.DTOs.SenderDTO sender, PurchaseInvoice invoice)
        {
            repository.Save(invoice);
            // If the flush throws, neither Updated nor the audit registration runs.
            UnitOfWork.Current.Flush();
            invoice.Updated();
            // The audit text and details are both built from the saved invoice.
            audit.Register(Audit.Event(AuditEventType.PurchaseInvoice_Save, sender)
                                .Text(Res.Msg.MSG_PURCHASE_INVOICE_SAVED, Audit.String(invoice))
                                .Details(Audit.Details(invoice)));
        }
    }
}
