/*
 * A row with a business day, sale format, product, size and color, and quantity, net and gross
 * amounts. The class has no explicit constructor, so its strings start null and its numbers at
 * zero.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class InvitationsByBusinessDayDTO
    {
        public DateTime BusinessDay { get; set; }
        public int SaleFormatId { get; set; }
        public string SaleFormatName { get; set; }
        public string ProductName { get; set; }
        public decimal Quantity { get; set; }
        public decimal NetAmount { get; set; }
        public decimal GrossAmount { get; set; }
        public int SizeId { get; set; }
        public string SizeName { get; set; }
        public int ColorId { get; set; }
        public string ColorName { get; set; }
    }
}
