/*
 * Report envelope with a From/To range, company description and details, and CustomerPurchasesDTO
 * rows. The constructor starts with MinValue dates, an empty array and empty strings.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CustomerPurchasesReportDTO
    {
        public CustomerPurchasesReportDTO()
        {
            this.To = DateTime.MinValue;
            this.From = DateTime.MinValue;
            this.Purchases = new CustomerPurchasesDTO[] { };
            this.CompanyDescription = string.Empty;
            this.CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        public CustomerPurchasesDTO[] Purchases { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
