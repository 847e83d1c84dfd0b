/*
 * Pays purchase invoices in full with a single payment method. The method is loaded once. Each
 * requested invoice is then loaded, given one payment dated today for its whole pending amount,
 * and audited as a save with its details. The entities are changed in memory; no repository save
 * is called here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class PayPurchaseInvoicesHandler : AutoCommitMessageHandler<PayPurchaseInvoicesRequest>
    {
        private readonly IPaymentMethodRepository methodReposistory;
        private readonly IPurchaseInvoiceRepository invoiceRepository;
        private readonly IAuditEventDAO auditory;

        public PayPurchaseInvoicesHandler(IPaymentMethodRepository methodReposistory, 
            IPurchaseInvoiceRepository invoiceRepository, 
            IAuditEventDAO auditory)
        {
            this.methodReposistory = methodReposistory;
            this.invoiceRepository = invoiceRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(PayPurchaseInvoicesRequest request)
        {
            // The method is looked up once and shared by every payment created in the loop.
            var method = methodReposistory.FindById(request.Method.Id);
            foreach (var invoiceId in request.InvoiceIds)
            {
                var invoice = invoiceRepository.FindById(invoiceId);
                // The payment amount is the invoice's PendingAmount at this moment; for example,
                // 120 pending gives a 120 payment. DateTime.Today is the server's local date with
                // a zero time of day.
                var payment = new PurchaseInvoicePayment(DateTime.Today, method, invoice.PendingAmount);
                // The single payment is handed to AddPayments as an array.
                invoice.AddPayments(payment.AsArray());
                // One audit event is registered per invoice, after its payment is added, so the
                // details record the invoice including the new payment.
                auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.PurchaseInvoice_Save, request)
                    .Text(Res.Msg.MSG_PURCHASE_INVOICE_SAVED, Audit.String(invoice))
                    .Details(Audit.Details(invoice)));
            }

            return new PayPurchaseInvoicesResponse();
        }
    }
}
