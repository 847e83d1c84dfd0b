/*
 * Carries one incoming delivery note as edited: header fields, lines, discounts, notes, the chosen
 * supplier and warehouse, and arrays of existing suppliers, warehouses and warehouse close dates
 * sent along with it. The constructor assigns every property, giving reference members an empty
 * object, empty string or zero-length array. Consumers can therefore iterate and dereference a
 * fresh instance without null checks.
 */
using System;
using CALVILIO.Common;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class IncomingDeliveryNoteForEditionDTO : IWithIdentity
    {
        public IncomingDeliveryNoteForEditionDTO()
        {
            Id = 0;
            // Date starts at DateTime.MinValue, not the current time as in the inventory edition
            // type, so an unset date shows up as default(DateTime).
            Date = default(DateTime);
            Supplier = new SupplierDetailsDTO();
            SupplierDocumentNumber = "";
            ExistingSuppliers = new SupplierDetailsDTO[0];
            Lines = new IncomingDeliveryNoteLineForEditionDTO[0];
            DiscountPercentage = 0;
            CashDiscount = 0;
            Company = new CompanyDTO();
            Notes = "";
            Warehouse = new WarehouseInListDTO();
            ExistingWarehouses = new WarehouseInListDTO[0];
            InvoiceDocumentNumber = string.Empty;
            // InvoiceId and InvoiceDocumentNumber are plain values, so zero and an empty string,
            // not null, stand for no invoice being set.
            InvoiceId = 0;
            SerialNumber = new SerialNumberDTO();
            TaxDeltas = new TaxDeltaDTO[0];
            ExistingWarehouseCloseDates = new WarehouseCloseDateDTO[0];
            Status = new IncomingDeliveryNoteStatus();
            DisableAudit = false;
        }

        public int Id { get; set; }
        public DateTime Date { get; set; }
        public SupplierDetailsDTO Supplier { get; set; }
        public string SupplierDocumentNumber { get; set; }
        public SupplierDetailsDTO[] ExistingSuppliers { get; set; }
        public IncomingDeliveryNoteLineForEditionDTO[] Lines { get; set; }
        public decimal DiscountPercentage { get; set; }
        public decimal CashDiscount { get; set; }
        public CompanyDTO Company { get; set; }
        public string Notes { get; set; }
        public WarehouseInListDTO[] ExistingWarehouses { get; set; }
        public WarehouseInListDTO Warehouse { get; set; }
        public string InvoiceDocumentNumber { get; set; }
        public int InvoiceId { get; set; }
        public SerialNumberDTO SerialNumber { get; set; }
        public TaxDeltaDTO[] TaxDeltas { get; set; }
        public WarehouseCloseDateDTO[] ExistingWarehouseCloseDates { get; set; }
        public IncomingDeliveryNoteStatus Status { get; set; }
        public bool DisableAudit { get; set; }
    }
}
