/*
 * Prepares a purchase invoice for the edit screen. Besides the invoice's own data, delivery notes
 * and payments, which the private helpers map, it fills the lists the form picks from: the payment
 * methods valid for purchases and the suppliers available to the given user. Optional links such
 * as the serial number or a note's invoice fall back to empty values.
 */
using System.Linq;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper : IPurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper
    {
        /// <summary>
        /// Maps the supplier details held on the invoice itself.
        /// </summary>
        private readonly IMapper<SupplierDetails, SupplierDetailsDTO> supplierDetailsMapper;
        /// <summary>
        /// Maps each selectable supplier in the picker list into the same DTO shape.
        /// </summary>
        private readonly IMapper<Supplier, SupplierDetailsDTO> supplierMapper;
        /// <summary>
        /// Supplies the suppliers a user may see, looked up by user id.
        /// </summary>
        private readonly IDataByUserService dataService;
        private readonly IMapper<PaymentMethod, PaymentMethodInListDTO> methodMapper;
        private readonly IPaymentMethodRepository paymentMethodRepository;
        private readonly IMapper<SerialNumber, Bus.Sales.Tickets.DTOs.SerialNumberDTO> serialMapper;
        private readonly IMapper<TaxDelta, CALVILIO.POS.Bus.Warehouse.DTOs.TaxDeltaDTO> deltaMapper;

        public PurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper(IMapper<SupplierDetails, SupplierDetailsDTO> supplierDetailsMapper, 
            IPaymentMethodRepository paymentMethodRepository, IMapper<PaymentMethod, PaymentMethodInListDTO> methodMapper, 
            IMapper<Supplier, SupplierDetailsDTO> supplierMapper, IDataByUserService dataService, IMapper<SerialNumber, Bus.Sales.Tickets.DTOs.SerialNumberDTO> serialMapper,
            IMapper<TaxDelta, CALVILIO.POS.Bus.Warehouse.DTOs.TaxDeltaDTO> deltaMapper)
        {
            this.supplierDetailsMapper = supplierDetailsMapper;
            this.paymentMethodRepository = paymentMethodRepository;
            this.methodMapper = methodMapper;
            this.supplierMapper = supplierMapper;
            this.dataService = dataService;
            this.serialMapper = serialMapper;
            this.deltaMapper = deltaMapper;
        }

        /// <summary>
        /// userId only limits the supplier list, and the invoice data does not depend on it. The
        /// method list is rebuilt from all stored methods on each call, keeping those flagged
        /// IsValidForPurchase.
        /// </summary>
        public PurchaseInvoiceForEditionDTO Map(PurchaseInvoice source, int userId)
        {
            var methods = paymentMethodRepository.FindAll().Where(x => x.IsValidForPurchase).Select(methodMapper.Map).ToArray();
            var suppliers = dataService.GetSuppliersBy(userId).Select(supplierMapper.Map).ToArray();

            // An invoice without a serial number gets an empty serial DTO rather than null, and
            // its tax deltas are converted one by one.
            return new PurchaseInvoiceForEditionDTO()
            {
                Id = source.Id,
                Supplier = supplierDetailsMapper.Map(source.Supplier),
                SupplierDocumentNumber = source.SupplierDocumentNumber,
                Date = source.Date,
                ReceptionDate = source.ReceptionDate,
                DeliveryNotes = source.DeliveryNotes.Select(MapDeliveryNote).ToArray(),
                ExistingPaymentMethods = methods,
                ExistingSuppliers = suppliers,
                Payments = source.Payments.Select(MapPayment).ToArray(),
                Status = source.Status,
                SerialNumber = source.SerialNumber != null ? serialMapper.Map(source.SerialNumber) : new Bus.Sales.Tickets.DTOs.SerialNumberDTO(),
                TaxDeltas = source.TaxAdjustment.Select(x => deltaMapper.Map(x)).ToArray()
            };
        }

        /// <summary>
        /// Turns one stored payment into its DTO, reusing the method mapper that also builds the
        /// method picker list.
        /// </summary>
        private PurchaseInvoicePaymentDTO MapPayment(PurchaseInvoicePayment source)
        {
            return new PurchaseInvoicePaymentDTO()
            {
                Id = source.Id,
                Amount = source.Amount,
                Date = source.Date,
                Method = methodMapper.Map(source.Method)
            };
        }

        /// <summary>
        /// Flattens a delivery note with its supplier, warehouse, serial number and invoice link
        /// into one list row. Invoiced is true only when the status is Invoiced. With no invoice
        /// attached, the invoice id and number become 0 and the document number and serie become
        /// empty strings, while the note's own SerialNumber, Supplier and Warehouse are read
        /// without null checks.
        /// </summary>
        private IncomingDeliveryNoteInListDTO MapDeliveryNote(IncomingDeliveryNote source)
        {
            return new IncomingDeliveryNoteInListDTO()
            {
                Id = source.Id,
                Date = source.Date,
                SupplierDocumentNumber = source.SupplierDocumentNumber,
                GrossAmount = source.Amount.Gross,
                NetAmount = source.Amount.Net,
                SupplierName = source.Supplier.FiscalName,
                WarehouseId = source.Warehouse.Id,
                WarehouseName = source.Warehouse.Name,
                SupplierId = source.Supplier.Id,
                Invoiced = source.Status == CALVILIO.POS.Common.Documents.IncomingDeliveryNoteStatus.Invoiced,
                InvoiceId = source.Invoice != null ? source.Invoice.Id : 0,
                InvoiceDocumentNumber = source.Invoice != null ? source.Invoice.SupplierDocumentNumber : "",
                Serie = source.SerialNumber.SerieName,
                Number = source.SerialNumber.Number,
                InvoiceSerie = source.Invoice != null ? source.Invoice.SerialNumber.SerieName : "",
                InvoiceNumber = source.Invoice != null ? source.Invoice.SerialNumber.Number : 0,
                Status = source.Status
            };
        }
    }
}
