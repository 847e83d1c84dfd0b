/*
 * Report envelope pairing appointment rows with a From/To range and company description and
 * details. The constructor starts with MinValue dates, an empty row array and empty strings.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class AppointmentsByDayReportDTO
    {
        public AppointmentsByDayReportDTO()
        {
            this.To = DateTime.MinValue;
            this.From = DateTime.MinValue;
            this.Appointments = new AppointmentsByDayDTO[] { };
            this.CompanyDescription = string.Empty;
            this.CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        public AppointmentsByDayDTO[] Appointments { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
