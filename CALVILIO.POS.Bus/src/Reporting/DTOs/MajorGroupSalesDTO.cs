/*
 * Holds a sales row for a major group on a business day, with quantity, Gross, Net and Cuota
 * amounts. The constructor sets every field to zero, an empty string or DateTime.MinValue.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class MajorGroupSalesDTO
    {
        public MajorGroupSalesDTO()
        {
            BusinessDay = DateTime.MinValue;
            Quantity = decimal.Zero;
            Gross = decimal.Zero;
            Net = decimal.Zero;
            MajorGroupId = 0;
            MajorGroupName = string.Empty;
            Cuota = decimal.Zero;
        }

        public DateTime BusinessDay { get; set; }
        public decimal Quantity { get; set; }
        public decimal Gross { get; set; }
        public decimal Net { get; set; }
        public int MajorGroupId { get; set; }
        public string MajorGroupName { get; set; }
        public decimal Cuota { get; set; }
    }
}
