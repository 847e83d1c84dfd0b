/*
 * Holds one supplier purchase condition: warehouse, unit, price, percentage and cash discounts,
 * and a From/To date range.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class PurchaseSupplierConditionDTO
    {
        public PurchaseSupplierConditionDTO()
        {
            Warehouse = null;
            Unit = null;
            Price = 0;
            DiscountPercentage = 0;
            CashDiscount = 0;
            // Both dates start at DateTime.MinValue, so an untouched condition has From equal to
            // To and no real range.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
        }

        public WarehouseInListDTO Warehouse { get; set; }

        public UnitOfMeasurementDTO Unit { get; set; }

        public decimal Price { get; set; }

        public decimal DiscountPercentage { get; set; }

        public decimal CashDiscount { get; set; }

        public DateTime From { get; set; }

        public DateTime To { get; set; }
    }
}
