/*
 * Wraps tax rows per customer with the From and To period and company header text. The dates start
 * at DateTime.MinValue and Taxes starts as an empty array.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TaxesByCustomerReportDTO
    {
        public TaxesByCustomerReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            Taxes = Array.Empty<TaxByCustomerDTO>();
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }

        public TaxByCustomerDTO[] Taxes { get; set; }

        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
