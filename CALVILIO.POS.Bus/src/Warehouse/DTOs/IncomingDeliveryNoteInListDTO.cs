/*
 * One row of an incoming delivery note list: identity, date, supplier, warehouse, amounts, invoice
 * link and status. Every property except Invoiced is assigned in the constructor, and Invoiced
 * keeps its bool default of false.
 */
using System;
using CALVILIO.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class IncomingDeliveryNoteInListDTO : IWithIdentity
    {
        public IncomingDeliveryNoteInListDTO()
        {
            Id = 0;
            Date = default(DateTime);
            SupplierId = 0;
            SupplierName = "";
            SupplierDocumentNumber = "";
            GrossAmount = 0;
            NetAmount = 0;
            WarehouseId = 0;
            WarehouseName = "";
            InvoiceId = 0;
            InvoiceDocumentNumber = string.Empty;
            Serie = string.Empty;
            Number = 0;
            InvoiceSerie = "";
            InvoiceNumber = 0;
            Status = new IncomingDeliveryNoteStatus();
        }

        public int Id { get; set; }
        public DateTime Date { get; set; }
        public string SupplierName { get; set; }
        public string SupplierDocumentNumber { get; set; }
        public decimal GrossAmount { get; set; }
        public decimal NetAmount { get; set; }
        public string WarehouseName { get; set; }
        public int SupplierId { get; set; }
        /// <summary>
        /// Invoiced is stored on its own and nothing in this type derives it from InvoiceId or
        /// InvoiceNumber, so whoever fills the row sets it.
        /// </summary>
        public bool Invoiced { get; set; }
        public int InvoiceId { get; set; }
        public string InvoiceDocumentNumber { get; set; }
        public string Serie { get; set; }
        public int Number { get; set; }
        public string InvoiceSerie { get; set; }
        /// <summary>
        /// InvoiceNumber is a plain int here and starts at zero, whereas the details type uses a
        /// nullable int for the same name.
        /// </summary>
        public int InvoiceNumber { get; set; }
        public int WarehouseId { get; set; }
        public IncomingDeliveryNoteStatus Status { get; set; }
    }
}
