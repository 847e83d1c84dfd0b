/*
 * Report container for user sales: a date range, company text fields and an array of UserSalesDTO
 * rows.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class UserSalesReportDTO
    {
        public UserSalesReportDTO()
        {
            // Both dates start at DateTime.MinValue, so an unset range shows the lowest DateTime.
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            // A zero-length array rather than null, so a report with no sales can be iterated
            // directly.
            Sales = new UserSalesDTO[0];
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }

        public DateTime From { get; set; }

        public UserSalesDTO[] Sales { get; set; }

        public string CompanyDescription { get; set; }

        public string CompanyDetails { get; set; }
    }
}
