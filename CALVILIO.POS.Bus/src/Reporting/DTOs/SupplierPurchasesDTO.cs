/*
 * Holds one supplier's id, name, CIF, net and gross purchase totals and invoice count, together
 * with one product's id, name, quantity, gross amount and purchase unit. Every field starts at
 * zero or empty.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class SupplierPurchasesDTO
    {
        public SupplierPurchasesDTO()
        {
            SupplierId = 0;
            SupplierName = "";
            SupplierCif = "";
            NetPurchases = 0M;
            GrossPurchases = 0M;
            ProductQuantity = 0M;
            ProductId = 0;
            ProductName = "";
            ProductGrossAmount = 0M;
            ProductPurchaseUnit = string.Empty;
            InvoiceCount = 0;
        }

        public int SupplierId { get; set; }
        public string SupplierName { get; set; }
        public string SupplierCif { get; set; }
        public decimal NetPurchases { get; set; }
        public decimal GrossPurchases { get; set; }
        public int InvoiceCount { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        /// <summary>
        /// ProductQuantity is a decimal, so a fractional amount such as 2.5 fits, while
        /// InvoiceCount and ProductId are whole numbers.
        /// </summary>
        public decimal ProductQuantity { get; set; }
        public decimal ProductGrossAmount { get; set; }
        public string ProductPurchaseUnit { get; set; }
    }
}
