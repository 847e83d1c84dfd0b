/*
 * Wraps PaymentMethodSalesDTO rows with a From/To range and company description and details. The
 * array and strings start empty, and both dates start at DateTime.MinValue.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class PaymentMethodSalesReportDTO
    {
        public PaymentMethodSalesReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            Sales = new PaymentMethodSalesDTO[0];
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        public PaymentMethodSalesDTO[] Sales { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
