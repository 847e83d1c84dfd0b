/*
 * Holds a price list sales row that carries the price list's net and gross sales and invoice count
 * beside figures for one product, sale format, size and color. The constructor sets every field to
 * zero or an empty string.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class PriceListSalesDTO
    {
        public PriceListSalesDTO()
        {
            PriceListId = 0;
            PriceListName = "";
            NetSales = decimal.Zero;
            GrossSales = decimal.Zero;
            InvoiceCount = 0;
            ProductId = 0;
            SaleFormatId = 0;
            SaleFormatName = "";
            ProductName = "";
            ProductGrossAmount = decimal.Zero;
            ProductNetAmount = decimal.Zero;
            ProductQuantity = decimal.Zero;
            // Size and color ids start at 0 and their names at string.Empty, so no name is null
            // after construction.
            SizeId = 0;
            SizeName = string.Empty;
            ColorId = 0;
            ColorName = string.Empty;
        }

        public int PriceListId { get; set; }
        public string PriceListName { get; set; }
        public decimal NetSales { get; set; }
        public decimal GrossSales { get; set; }
        public int InvoiceCount { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public decimal ProductQuantity { get; set; }
        public decimal ProductNetAmount { get; set; }
        public decimal ProductGrossAmount { get; set; }
        public int SaleFormatId { get; set; }
        public string SaleFormatName { get; set; }
        public int SizeId { get; set; }
        public string SizeName { get; set; }
        public int ColorId { get; set; }
        public string ColorName { get; set; }
    }
}
