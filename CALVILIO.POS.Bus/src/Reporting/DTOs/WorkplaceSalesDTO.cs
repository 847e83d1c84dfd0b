/*
 * Sales summary for one workplace on one business day: ticket count, net amount, table-companion
 * counts, the same figures limited to tickets with companions, and ticket duration.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class WorkplaceSalesDTO
    {
        public WorkplaceSalesDTO()
        {
            WorkplaceId = 0;
            WorkplaceName = "";
            TicketCount = 0;
            NetAmount = decimal.Zero;
            TableCompanionsCount = 0;
            // Unlike the report DTOs, which start dates at DateTime.MinValue, BusinessDay starts
            // at DateTime.Today. That is the local date at construction time, so two instances
            // built on either side of midnight get different defaults.
            BusinessDay = DateTime.Today;
            // The WithTableCompanions figures are kept apart from TicketCount and NetAmount.
            // Nothing here computes one set from the other.
            TicketCountWithTableCompanions = 0;
            NetAmountWithTableCompanions = decimal.Zero;
            // An integer number of minutes, starting at zero.
            TicketDurationInMinutes = 0;
        }
        public int WorkplaceId { get; set; }
        public string WorkplaceName { get; set; }
        public int TicketCount { get; set; }
        public decimal NetAmount { get; set; }
        public int TableCompanionsCount { get; set; }
        public int TicketCountWithTableCompanions { get; set; }
        public decimal NetAmountWithTableCompanions { get; set; }
        public int TicketDurationInMinutes { get; set; }
        public DateTime BusinessDay { get; set; }
    }
}
