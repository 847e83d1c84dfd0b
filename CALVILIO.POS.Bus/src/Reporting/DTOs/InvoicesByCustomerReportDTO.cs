/*
 * Wraps InvoiceByCustomerDTO rows with a From/To range and company description and details. The
 * array and strings start empty, and the dates start at DateTime.MinValue.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class InvoicesByCustomerReportDTO
    {
        public InvoicesByCustomerReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            Invoices = new InvoiceByCustomerDTO[0];
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        public InvoiceByCustomerDTO[] Invoices { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
