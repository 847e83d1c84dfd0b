/*
 * Wraps DiscountsByUserAndTypeDTO rows with From and To dates and company description and details.
 * The rows start as an empty array, the strings as empty, and the dates at DateTime.MinValue.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class DiscountsByUserAndTypeReportDTO
    {
        public DiscountsByUserAndTypeReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            Discounts = new DiscountsByUserAndTypeDTO[0];
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        
        public DiscountsByUserAndTypeDTO[] Discounts { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
