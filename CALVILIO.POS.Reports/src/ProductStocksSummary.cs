/*
 * Plain data holder for one product's stock figures, with its warehouse, family, size and color,
 * its cost and last purchase price, and its initial and final stock. LastPurchase is nullable, so
 * a product may have no purchase date.
 */
using System;

namespace CALVILIO.POS.Reports
{
    public class ProductStocksSummary
    {
        public int WarehouseId { get; set; }
        public string WarehouseName { get; set; }
        public decimal CostPrice { get; set; }
        public int FamilyId { get; set; }
        public string FamilyName { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime? LastPurchase { get; set; }
        public decimal LastPurchasePrice { get; set; }
        public decimal InitialStock { get; set; }
        public decimal FinalStock { get; set; }
        public int SizeId { get; set; }
        public string SizeName { get; set; }
        public int ColorId { get; set; }
        public string ColorName { get; set; }
    }
}
