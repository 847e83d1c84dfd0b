/*
 * Holds one lot line for a lots report: the product, lot number, warehouse, initial and final
 * stock, and three optional dates.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class LotInReportDTO
    {
        public LotInReportDTO()
        {
            Product = "";
            Number = "";
            // The packing, expiration and last purchase dates are nullable and start null, so
            // readers must handle a missing date.
            PackingDate = null;
            ExpirationDate = null;
            InitialStock = decimal.Zero;
            LastPurchaseDate = null;
            FinalStock = decimal.Zero;
            WarehouseId = 0;
        }

        public string Product { get; set; }
        public string Number { get; set; }
        public DateTime? PackingDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public decimal InitialStock { get; set; }
        public DateTime? LastPurchaseDate { get; set; }
        public decimal FinalStock { get; set; }
        public int WarehouseId { get; set; }
    }
}
