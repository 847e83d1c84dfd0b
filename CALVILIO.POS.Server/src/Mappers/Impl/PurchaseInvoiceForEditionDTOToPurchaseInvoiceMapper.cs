/*
 * Builds or updates a purchase invoice from its edit form. Delivery notes and payment methods are
 * loaded by id from their repositories. The invoice itself is either created or loaded, and then
 * its fields and collections are overwritten from the DTO.
 */
using System.Linq;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PurchaseInvoiceForEditionDTOToPurchaseInvoiceMapper : IMapper<PurchaseInvoiceForEditionDTO, PurchaseInvoice>
    {
        private readonly IPurchaseInvoiceRepository repository;
        private readonly IIncomingDeliveryNoteRepository noteRepository;
        private readonly IPaymentMethodRepository methodRepository;

        public PurchaseInvoiceForEditionDTOToPurchaseInvoiceMapper(IPurchaseInvoiceRepository repository,
            IIncomingDeliveryNoteRepository noteRepository, IPaymentMethodRepository methodRepository)
        {
            this.repository = repository;
            this.noteRepository = noteRepository;
            this.methodRepository = methodRepository;
        }

        public PurchaseInvoice Map(PurchaseInvoiceForEditionDTO dto)
        {
            // Each referenced delivery note is fetched by id, and this array also supplies the
            // warehouse whose series numbers a new invoice.
            var notes = dto.DeliveryNotes.Select(x => noteRepository.FindById(x.Id)).ToArray();

            // Id 0 means a new invoice, numbered from the purchase invoice series of the first
            // note's warehouse, so a new invoice needs at least one note or First throws.
            var target = dto.Id == 0 ? new PurchaseInvoice(notes.First().Warehouse.PurchaseInvoiceSerie.GenerateSerialNumber(), dto.Date, dto.SupplierDocumentNumber)
                : repository.FindById(dto.Id);

            target.Date = dto.Date;
            target.ReceptionDate = dto.ReceptionDate;
            target.SupplierDocumentNumber = dto.SupplierDocumentNumber;
            target.SetDeliveryNotes(notes);
            target.SetTaxAdjustment(dto.TaxDeltas.Select(x => new CALVILIO.POS.Common.Accounting.TaxDelta(x.VatId, x.VatRate, x.SurchargeRate, x.Gross, x.Tax, x.Surcharge)).ToArray());
            // Payment rows are rebuilt from the DTO, and each one looks up its method by id.
            var payments = dto.Payments.Select(x => new PurchaseInvoicePayment(x.Date, methodRepository.FindById(x.Method.Id), x.Amount)).ToArray();
            target.SetPayments(payments);

            return target;
        }
    }
}
