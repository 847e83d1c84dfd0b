/*
 * A message handler that builds one purchase invoice from several incoming delivery notes,
 * optionally pays it in full, saves it, records an audit event and answers with the new invoice's
 * id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Domain.Warehouse;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class EmitSinglePuchaseInvoiceHandler : AutoCommitMessageHandler<EmitSinglePurchaseInvoiceRequest>
    {
        private readonly IIncomingDeliveryNoteRepository noteRepository;
        private readonly IPaymentMethodRepository methodReposistory;
        private readonly IPurchaseInvoiceRepository invoiceRepository;
        private readonly IAuditEventDAO auditory;

        public EmitSinglePuchaseInvoiceHandler(IIncomingDeliveryNoteRepository noteRepository
                , IPaymentMethodRepository methodReposistory, IPurchaseInvoiceRepository invoiceRepository
                , IAuditEventDAO auditory)
        {
            this.noteRepository = noteRepository;
            this.methodReposistory = methodReposistory;
            this.invoiceRepository = invoiceRepository;
            this.auditory = auditory;
        }

        /// <summary>
        /// Like EmitPurchaseInvoicesHandler, but all the notes go into one invoice with the
        /// request's dates and supplier document number.
        /// </summary>
        protected override AbstractMessage Process(EmitSinglePurchaseInvoiceRequest request)
        {
            // Notes are loaded for modification in request order. The invoice number comes from
            // the first note's warehouse series, so an empty NoteIds list fails here with an index
            // error.
            var notes = request.NoteIds.Select(noteRepository.GetForModification).ToArray();
            var invoice = new PurchaseInvoice(notes[0].Warehouse.PurchaseInvoiceSerie.GenerateSerialNumber(), request.Date, request.SupplierDocumentNumber)
            {
                ReceptionDate = request.ReceptionDate
            };
            invoice.SetDeliveryNotes(notes);

            // This must follow SetDeliveryNotes, because the single payment, dated with the
            // invoice date, takes invoice.Amount.Net as it stands at this point.
            if (request.Pay)
                invoice.SetPayments(new PurchaseInvoicePayment(invoice.Date, methodReposistory.FindById(request.Method.Id), invoice.Amount.Net));

            invoiceRepository.Save(invoice);
            // The audit entry records the request together with the saved invoice's details.
            auditory.Register(Audit.Event(AuditEventType.PurchaseInvoice_Save, request)
                    .Text(Msg.MSG_PURCHASE_INVOICE_SAVED, Audit.String(invoice))
                    .Details(Audit.Details(invoice)));

            // invoice.Id is read after Save, so the response carries the id as Save left it.
            return new EmitSinglePurchaseInvoiceResponse { InvoiceId = invoice.Id };
        }
    }
}
