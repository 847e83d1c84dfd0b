/*
 * Wraps GlobalSalesDTO and VatSaleDTO rows with a date range. The constructor starts both arrays
 * empty but does not set CompanyDescription or CompanyDetails, so those start null.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class GlobalSalesReportDTO
    {
        public GlobalSalesReportDTO()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            Sales = new GlobalSalesDTO[0];
            VatSales = new VatSaleDTO[0];
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public GlobalSalesDTO[] Sales { get; set; }
        public VatSaleDTO[] VatSales { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
