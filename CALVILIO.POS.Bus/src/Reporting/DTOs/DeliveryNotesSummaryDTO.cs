/*
 * Carries totals and counts for delivery notes over a range of business days, plus description
 * lines. The constructor sets every field it touches to false, zero, an empty array or today's
 * date.
 */
using System;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class DeliveryNotesSummaryDTO
    {
        public DeliveryNotesSummaryDTO()
        {
            IncludeSummaryDeliveryNotes = false;
            TotalGrossAmount = decimal.Zero;
            TotalNetAmount = decimal.Zero;
            TotalTaxAmount = decimal.Zero;
            DeliveryNotesCount = 0;
            Descriptions = new string[0];
            // From and To both default to the date part of SystemTime.NowTruncToSeconds, so the
            // default range is the current day.
            FromBusinessDay = SystemTime.NowTruncToSeconds().Date;
            ToBusinessDay = SystemTime.NowTruncToSeconds().Date;
            TotalSurchargeAmount = decimal.Zero;
        }

        public bool IncludeSummaryDeliveryNotes { get; set; }
        public decimal TotalGrossAmount { get; set; }
        public decimal TotalNetAmount { get; set; }
        public int DeliveryNotesCount { get; set; }
        public string[] Descriptions { get; set; }
        public DateTime FromBusinessDay { get; set; }
        public DateTime ToBusinessDay { get; set; }
        public decimal TotalTaxAmount { get; set; }
        public decimal TotalSurchargeAmount { get; set; }
        /// <summary>
        /// The constructor does not set TotalPrepaidAmount or TotalPendingAmount, so they start at
        /// decimal's default of zero.
        /// </summary>
        public decimal TotalPrepaidAmount { get; set; }
        public decimal TotalPendingAmount { get; set; }
    }
}
