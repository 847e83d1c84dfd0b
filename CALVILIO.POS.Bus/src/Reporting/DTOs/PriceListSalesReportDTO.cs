/*
 * Wraps PriceListSalesDTO rows with From and To dates and company text. The rows start as an empty
 * array, the strings as empty, and both dates at DateTime.MinValue.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class PriceListSalesReportDTO
    {
        public PriceListSalesReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            Sales = new PriceListSalesDTO[0];
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        public PriceListSalesDTO[] Sales { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
