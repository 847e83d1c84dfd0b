/*
 * Wraps InvoicesPerMonthThroughYearsDTO rows with From and To dates and company text. The rows
 * start as an empty array, the strings as empty, and both dates at DateTime.MinValue.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class InvoicesPerMonthThroughYearsReportDTO
    {
        public InvoicesPerMonthThroughYearsReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            InvoicesPerMonth = new InvoicesPerMonthThroughYearsDTO[0];
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        public InvoicesPerMonthThroughYearsDTO[] InvoicesPerMonth { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
