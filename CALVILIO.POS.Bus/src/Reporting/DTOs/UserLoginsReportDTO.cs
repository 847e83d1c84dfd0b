/*
 * Report container for user logins: a date range, three business text fields (BusinessName, Cif
 * and FiscalName) and an array of UserLoginDTO rows.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class UserLoginsReportDTO
    {
        public UserLoginsReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            // The empty literal "" is the same value as string.Empty, which the other DTOs use.
            BusinessName = "";
            Cif = "";
            FiscalName = "";
            // A zero-length array rather than null, so a report with no logins can be iterated
            // directly.
            Logins = new UserLoginDTO[0];
        }

        public DateTime To { get; set; }

        public DateTime From { get; set; }

        public string BusinessName { get; set; }

        public string Cif { get; set; }

        public string FiscalName { get; set; }

        public UserLoginDTO[] Logins { get; set; }
    }
}
