/*
 * Wraps InvitationsByBusinessDayDTO rows with From and To dates and two company text fields. The
 * constructor starts the array and strings empty and both dates at DateTime.MinValue.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class InvitationsByBusinessDayReportDTO
    {
        public InvitationsByBusinessDayReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            Invitations = new InvitationsByBusinessDayDTO[0];
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        
        public InvitationsByBusinessDayDTO[] Invitations { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
