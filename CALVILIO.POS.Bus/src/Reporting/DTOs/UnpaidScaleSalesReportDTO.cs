/*
 * Report container for unpaid scale sales: a date range, two company text fields and an array of
 * ScaleSaleItemDTO rows.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class UnpaidScaleSalesReportDTO
    {
        public UnpaidScaleSalesReportDTO()
        {
            // Both dates start at DateTime.MinValue, so a report whose range is never set shows
            // the lowest DateTime.
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
            // A zero-length array rather than null, so a report with no sales can be iterated
            // directly.
            Sales = new ScaleSaleItemDTO[0];
        }

        public DateTime To { get; set; }

        public DateTime From { get; set; }

        public ScaleSaleItemDTO[] Sales { get; set; }

        public string CompanyDescription { get; set; }

        public string CompanyDetails { get; set; }
    }
}
