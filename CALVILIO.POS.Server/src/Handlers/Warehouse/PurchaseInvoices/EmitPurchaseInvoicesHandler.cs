/*
 * Creates one purchase invoice for each listed incoming delivery note, and can optionally pay each
 * invoice in full. The payment method is resolved once, and only when payment is asked for. Each
 * note is then loaded for modification and gets a new serial number from its warehouse's purchase
 * invoice series. The note becomes the invoice's only delivery note. Each invoice is saved and
 * audited on its own, so three note ids give three invoices and three audit events. An empty id
 * list saves nothing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;
using System; 
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class EmitPurchaseInvoicesHandler : AutoCommitMessageHandler<EmitPurchaseInvoicesRequest>
    {
        private readonly IIncomingDeliveryNoteRepository noteRepository;
        private readonly IPaymentMethodRepository methodRepository;
        private readonly IPurchaseInvoiceRepository invoiceRepository;
        private readonly IAuditEventDAO auditory;

        public EmitPurchaseInvoicesHandler(IIncomingDeliveryNoteRepository noteRepository
                                            , IPaymentMethodRepository methodRepository
                                            , IPurchaseInvoiceRepository invoiceRepository
                                            , IAuditEventDAO auditory)
        {
            this.noteRepository = noteRepository;
            this.methodRepository = methodRepository;
            this.invoiceRepository = invoiceRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(EmitPurchaseInvoicesRequest request)
        {
            // When Pay is false, method stays null and request.Method is never read. It is only
            // used inside the Pay branch below.
            var method = request.Pay ? methodRepository.FindById(request.Method.Id) : null;

            foreach(var noteId in request.NoteIds)
            {
                var note = noteRepository.GetForModification(noteId);

                // Each note draws a new serial number from its own warehouse's series. Notes from
                // different warehouses therefore get numbers from different series.
                var serialNumber = note.Warehouse.PurchaseInvoiceSerie.GenerateSerialNumber();
                // An empty or null supplier number gives an empty string. Otherwise the number
                // fills the {0} placeholder, so "123" becomes "F/123".
                string supplierDocumentNumber = string.IsNullOrEmpty(note.SupplierDocumentNumber) ? "" : "F/{0}".F(note.SupplierDocumentNumber);
                // The invoice date falls back to the note's date when the request gives none. The
                // reception date also falls back to the note's date, not to request.Date.
                var invoice = new PurchaseInvoice(serialNumber, request.Date ?? note.Date, supplierDocumentNumber)
                {
                    ReceptionDate = request.ReceptionDate ?? note.Date
                };
                invoice.SetDeliveryNotes(new [] { note });

                if(request.Pay)
                {
                    // The payment is built after SetDeliveryNotes and uses the invoice date and
                    // Amount.Net. It is read once the note has been attached.
                    var payment = new PurchaseInvoicePayment(invoice.Date, method, invoice.Amount.Net);
                    invoice.SetPayments(new[] { payment });
                }

                invoiceRepository.Save(invoice);
                auditory.Register(Audit.Event(AuditEventType.PurchaseInvoice_Save, request)
                        .Text(Msg.MSG_PURCHASE_INVOICE_SAVED, Audit.String(invoice))
                        .Details(Audit.Details(invoice)));
            }

            return new EmitPurchaseInvoicesResponse();
        }

    }
}
