/*
 * Wraps MenuSalesDTO rows with From and To dates and two company text fields. The rows,
 * description and details start empty, and the dates start at DateTime.MinValue.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class MenuSalesReportDTO
    {
        public MenuSalesReportDTO()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            Sales = new MenuSalesDTO[0];
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public MenuSalesDTO[] Sales { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
