/*
 * Holds one movement line in a product's history: the movement and source ids, the date,
 * warehouse, type and document text, the quantity in sale unit, a stock figure, and size and
 * color. Strings start empty and numbers start at zero.
 */
using System;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class ProductHistoryDTO
    {
        public ProductHistoryDTO()
        {
            ProductId = 0;
            // Date defaults to SystemTime.NowTruncToSeconds rather than DateTime.MinValue, so a
            // row that is never filled in shows the time it was created.
            Date = SystemTime.NowTruncToSeconds();
            Warehouse = string.Empty;
            Type = string.Empty;
            Document = string.Empty;
            QuantityInSaleUnit = decimal.Zero;
            Stock = decimal.Zero;
            MovementId = 0;
            SourceId = 0;
            SizeId = 0;
            SizeName = string.Empty;
            ColorId = 0;
            ColorName = string.Empty;

        }

        public int MovementId { get; set; }
        public DateTime Date { get; set; }
        public string Warehouse { get; set; }
        public string Type { get; set; }
        public string Document { get; set; }
        public decimal QuantityInSaleUnit { get; set; }
        public int ProductId { get; set; }
        public decimal Stock { get; set; }
        public int SourceId { get; set; }
        public int SizeId { get; set; }
        public string SizeName { get; set; }
        public int ColorId { get; set; }
        public string ColorName { get; set; }
    }
    
}
