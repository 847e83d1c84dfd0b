/*
 * Holds a product row for a purchases and sales report, with purchased and sold units and amounts,
 * StockFrom and StockTo, family, size, color and category ids. CategoryIdsRawValue lets a
 * comma-separated string fill CategoryIds.
 */
using System;
using System.Linq;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class ProductPurchasesAndSalesDTO
    {
        public ProductPurchasesAndSalesDTO()
        {
            ProductId = 0;
            ProductName = "";
            SaleFormatId = 0;
            SaleFormatName = "";
            FamilyId = 0;
            FamilyName = "";
            CategoryIds = new int[0];
            // The purchase and sale figures are nullable and start null rather than zero, so
            // consumers must handle null.
            PurchasedUnits = null;
            PurchasedGrossAmount = null;
            PurchasedNetAmount = null;
            SoldUnits = null;
            SoldGrossAmount = null;
            SoldNetAmount = null;
            StockTo = decimal.Zero;
            StockFrom = decimal.Zero;
        }

        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int SaleFormatId { get; set; }
        public string SaleFormatName { get; set; }
        public decimal? PurchasedUnits { get; set; }
        public decimal? PurchasedGrossAmount { get; set; }
        public decimal? PurchasedNetAmount { get; set; }
        public decimal? SoldUnits { get; set; }
        public decimal? SoldGrossAmount { get; set; }
        public decimal? SoldNetAmount { get; set; }
        public int FamilyId { get; set; }
        public string FamilyName { get; set; }
        public decimal StockTo { get; set; }
        public decimal StockFrom { get; set; }
        public int[] CategoryIds { get; set; }
        public int SizeId { get; set; }
        public string SizeName { get; set; }
        public int ColorId { get; set; }
        public string ColorName { get; set; }

        /// <summary>
        /// This property is write-only. Each assignment replaces CategoryIds: it splits the value
        /// on commas, drops empty pieces and parses the rest with int.Parse. For example, "3,,7,"
        /// gives [3, 7] and "" gives an empty array. A null value or a non-numeric piece throws.
        /// </summary>
        public string CategoryIdsRawValue
        {
            set {
                CategoryIds = value.Split(',')
                    .Where(x => !string.IsNullOrEmpty(x))
                    .Select(int.Parse)
                    .ToArray();
            }
        }
    }
}
