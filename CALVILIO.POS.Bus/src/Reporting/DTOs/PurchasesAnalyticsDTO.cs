/*
 * Holds one row of purchase analytics that pairs a delivery note line with its optional invoice,
 * plus supplier, warehouse, product, quantity, price and grouping columns. The constructor gives
 * each string it sets an empty value and each number it sets zero, so a row can be rendered before
 * all columns are filled. Invoice id, date and status are nullable and start null, which is how a
 * row with no invoice is told apart. InvoiceStatusAsInt lets a mapper assign that status from a
 * raw integer column.
 */
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class PurchasesAnalyticsDTO
    {
        public PurchasesAnalyticsDTO()
        {
            DeliveryNoteId = 0;
            DeliveryNoteDate = DateTime.MinValue;
            DeliveryNote = string.Empty;
            DeliveryNoteSupplierDocument = string.Empty;
            // A new row reports its delivery note as Confirmed until a caller assigns another
            // status.
            DeliveryNoteStatus = IncomingDeliveryNoteStatus.Confirmed;
            DeliveryNoteYear = 0;
            DeliveryNoteMonth = 0;
            DeliveryNoteWeekOfYear = 0;
            DeliveryNoteDayOfWeek = 0;

            // The invoice year, month, week and day parts below stay 0 while these stay null, so a
            // row without an invoice carries zero date parts rather than null ones.
            InvoiceId = null;
            InvoiceDate = null;
            Invoice = string.Empty;
            InvoiceSupplierDocument = string.Empty;
            InvoiceStatus = null;
            InvoiceYear = 0;
            InvoiceMonth = 0;
            InvoiceWeekOfYear = 0;
            InvoiceDayOfWeek = 0;

            SupplierFiscalName = string.Empty;
            WarehouseName = string.Empty;
            WarehouseFiscalName = string.Empty;
            Product = string.Empty;
            Size = string.Empty;
            Color = string.Empty;
            ProductSupplierReference = string.Empty;
            QuantityInPurchaseUnit = 0M;
            Unit = string.Empty;
            UnitSystem = string.Empty;
            PricePerPurchaseUnit = 0M;
            CashDiscount = 0M;
            DiscountPercentage = 0M;
            Gross = 0M;
            Net = 0M;
            Family = string.Empty;
            MajorGroup = string.Empty;
            Categories = string.Empty;
        }

        public int DeliveryNoteId { get; set; }
        public DateTime DeliveryNoteDate { get; set; }
        public string DeliveryNote { get; set; }
        public string DeliveryNoteSupplierDocument { get; set; }
        public IncomingDeliveryNoteStatus DeliveryNoteStatus { get; set; }
        public int DeliveryNoteYear { get; set; }
        public int DeliveryNoteMonth { get; set; }
        public int DeliveryNoteWeekOfYear { get; set; }
        public int DeliveryNoteDayOfWeek { get; set; }

        public int? InvoiceId { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public string Invoice { get; set; }
        public string InvoiceSupplierDocument { get; set; }
        public PurchaseInvoiceStatus? InvoiceStatus { get; set; }
        public int? InvoiceStatusAsInt
        {
            // There is no getter, so reads go through InvoiceStatus. Null stays null, and any
            // other integer is cast straight to the enum; C# stores a number with no named member
            // without error, so 2 becomes (PurchaseInvoiceStatus)2 whether or not such a member
            // exists.
            set => InvoiceStatus = value == null ? null : (PurchaseInvoiceStatus)value.Value;
        }

        public int InvoiceYear { get; set; }
        public int InvoiceMonth { get; set; }
        public int InvoiceWeekOfYear { get; set; }
        public int InvoiceDayOfWeek { get; set; }

        public string SupplierFiscalName { get; set; }
        public string WarehouseName { get; set; }
        public string WarehouseFiscalName { get; set; }
        public string Product { get; set; }
        public string ProductSupplierReference { get; set; }
        public string Size { get; set; }
        public string Color { get; set; }
        public decimal QuantityInPurchaseUnit { get; set; }
        /// <summary>
        /// QuantityInSaleUnit and PricePerSaleUnit are not set in the constructor and start at 0
        /// only through the decimal default.
        /// </summary>
        public decimal QuantityInSaleUnit { get; set; }
        public string Unit { get; set; }
        public string UnitSystem { get; set; }
        public decimal PricePerPurchaseUnit { get; set; }
        public decimal PricePerSaleUnit { get; set; }
        public decimal CashDiscount { get; set; }
        public decimal DiscountPercentage { get; set; }
        public decimal Gross { get; set; }
        public decimal Net { get; set; }

        public string Family { get; set; }
        public string MajorGroup { get; set; }
        public string Categories { get; set; }
    }
}
