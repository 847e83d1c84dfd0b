/*
 * Wraps MajorGroupSalesDTO rows with a From/To range and company description and details. The
 * array and strings start empty, and both dates start at DateTime.MinValue.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class MajorGroupSalesReportDTO
    {
        public MajorGroupSalesReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            Sales = new MajorGroupSalesDTO[0];
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        public MajorGroupSalesDTO[] Sales { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
