/*
 * Holds a purchase order row with an id, supplier, supplier document number, serie and number,
 * total amount, order date and an optional delivery date.
 */
using System;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class PendingPurchaseOrderDTO
    {
        public PendingPurchaseOrderDTO()
        {
            Id = 0;
            // DeliveryDate is nullable and starts null, while Date starts at
            // SystemTime.NowTruncToSeconds.
            DeliveryDate = null;
            Supplier = "";
            SupplierDocumentNumber = "";
            TotalAmount = decimal.Zero;
            Date = SystemTime.NowTruncToSeconds();
            Serie = "";
            Number = 0;
        }

        public int Id { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public string Supplier { get; set; }
        public string SupplierDocumentNumber { get; set; }
        public decimal TotalAmount { get; set; }
        public DateTime Date { get; set; }
        public string Serie { get; set; }
        public int Number { get; set; }

    }
}
