/*
 * One appointment row for a per-day report: id, date, workplace, customer, companion count,
 * location and status. StatusName has no setter and is rebuilt from Status through GetDescription
 * on every read, so it always follows the current Status.
 */
using CALVILIO.POS.Common;
using CALVILIO.Common.Extensions;
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class AppointmentsByDayDTO
    {
        public AppointmentsByDayDTO()
        {
            this.Id = 0;
            this.Date = DateTime.MinValue;
            this.Workplace = string.Empty;
            this.Customer = string.Empty;
            this.Companions = 0;
            this.Location = string.Empty;
            // default(AppointmentStatus) is the enum member whose underlying value is zero.
            this.Status = default(AppointmentStatus);
        }

        public int Id { get; set; }
        public DateTime Date { get; set; }
        public string Workplace { get; set; }
        public string Customer { get; set; }
        public int Companions { get; set; }
        public string Location { get; set; }
        public AppointmentStatus Status { get; set; }

        public string StatusName
        {
            get
            {
                return Status.GetDescription();
            }
        }
    }
}
