/*
 * Wraps DiscountsByUserAndProductDTO rows with a From/To date range and two company text fields.
 * The array and the strings start empty rather than null, and both dates start at
 * DateTime.MinValue.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class DiscountsByUserAndProductReportDTO
    {
        public DiscountsByUserAndProductReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            Discounts = new DiscountsByUserAndProductDTO[0];
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        
        public DiscountsByUserAndProductDTO[] Discounts { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
