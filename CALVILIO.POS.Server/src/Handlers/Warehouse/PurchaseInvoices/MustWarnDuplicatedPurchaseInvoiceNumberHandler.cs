/*
 * Tells the client whether to warn about a supplier document number that is already in use. The
 * answer is true only when the supplier has WarnIfPurchaseDocumentAlreadyExists set and at least
 * one invoice of that supplier already carries the given number.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class MustWarnDuplicatedPurchaseInvoiceNumberHandler : AutoCommitMessageHandler<MustWarnDuplicatedPurchaseInvoiceNumberRequest>
    {
        private readonly IPurchaseInvoiceRepository invoiceRepository;
        private readonly ISupplierRepository supplierRepository;

        public MustWarnDuplicatedPurchaseInvoiceNumberHandler(IPurchaseInvoiceRepository invoiceRepository,
            ISupplierRepository supplierRepository)
        {
            this.invoiceRepository = invoiceRepository;
            this.supplierRepository = supplierRepository;
        }

        protected override AbstractMessage Process(MustWarnDuplicatedPurchaseInvoiceNumberRequest request)
        {
            var supplier = supplierRepository.FindById(request.SupplierId);
            // The invoice lookup runs even when the supplier's flag is off, because both values
            // are loaded before the condition is evaluated.
            var invoices = invoiceRepository.FindBySupplierReference(request.SupplierId, request.SupplierDocumentNumber);

            // For example, flag off with 3 matching invoices gives false, flag on with 0 matches
            // gives false, and flag on with 1 match gives true.
            return new MustWarnDuplicatedPurchaseInvoiceNumberResponse()
            {
                DocumentNumberExists = supplier.WarnIfPurchaseDocumentAlreadyExists && invoices.Any(),
            };
        }
    }
}
