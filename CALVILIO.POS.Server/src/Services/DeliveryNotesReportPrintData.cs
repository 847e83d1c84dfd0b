/*
 * Builds the data for a delivery-notes report from a period summary plus the individual notes. The
 * constructor copies the business-day range, totals, counts, the include-notes flag and the filter
 * descriptions from the summary. It wraps each note as a print row, in serie-then-number order.
 * All values are set once and then only read; equality and hashing compare the same chosen set of
 * values.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Services
{
    public class DeliveryNotesReportPrintData
    {
        public DeliveryNotesReportPrintData(DeliveryNoteInListDTO[] deliveryNotes, DeliveryNotesSummaryDTO summary)
        {
            FromBusinessDay = summary.FromBusinessDay;
            ToBusinessDay = summary.ToBusinessDay;
            TotalGrossAmount = summary.TotalGrossAmount;
            TotalNetAmount = summary.TotalNetAmount;
            TotalTaxAmount = summary.TotalTaxAmount;
            TotalSurchargeAmount = summary.TotalSurchargeAmount;
            DeliveryNotesCount = summary.DeliveryNotesCount;
            IncludeDeliveryNotes = summary.IncludeSummaryDeliveryNotes;
            TotalPrepaidAmount = summary.TotalPrepaidAmount;
            TotalPendingAmount = summary.TotalPendingAmount;
            AppliedFilters = summary.Descriptions;
            // Sorts by serie and then by number, using those fields' own comparison, before
            // wrapping each note. Notes (B,1), (A,7) and (A,3) become rows A-3, A-7, B-1. An empty
            // input array yields an empty row array.
            DeliveryNotes = deliveryNotes.OrderBy(x => x.Serie).ThenBy(x => x.Number).Select(t=>new DeliveryNoteInDeliveryNotesReportPrintData(t)).ToArray();
        }

        /// <summary>
        /// Copied from the summary's include-notes setting; the rows are still built whether it is
        /// true or false.
        /// </summary>
        public bool IncludeDeliveryNotes { get; private set; }

        public DateTime FromBusinessDay { get; private set; }
        public DateTime ToBusinessDay { get; private set; }
        public decimal TotalGrossAmount { get; private set; }
        public decimal TotalNetAmount { get; private set; }
        public decimal TotalTaxAmount { get; private set; }
        public decimal TotalSurchargeAmount { get; private set; }
        public decimal TotalPendingAmount { get; private set; }
        public decimal TotalPrepaidAmount { get; private set; }
        public int DeliveryNotesCount { get; private set; }
        public int ClosedDeliveryNotesCount { get; private set; }
        /// <summary>
        /// Holds the summary's description strings as given.
        /// </summary>
        public string[] AppliedFilters { get; private set; }
        public DeliveryNoteInDeliveryNotesReportPrintData[] DeliveryNotes { get; private set; }

        #region Equality

        public bool Equals(DeliveryNotesReportPrintData other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The static Equals on AppliedFilters and DeliveryNotes compares array references, not
            // contents. Two instances built from separate but identical arrays therefore differ,
            // unless both arrays are null.
            return other.IncludeDeliveryNotes.Equals(IncludeDeliveryNotes) && other.FromBusinessDay.Equals(FromBusinessDay) && other.ToBusinessDay.Equals(ToBusinessDay) && other.TotalGrossAmount == TotalGrossAmount && other.TotalNetAmount == TotalNetAmount && other.TotalTaxAmount == TotalTaxAmount && other.TotalSurchargeAmount == TotalSurchargeAmount && other.DeliveryNotesCount == DeliveryNotesCount && other.ClosedDeliveryNotesCount == ClosedDeliveryNotesCount && Equals(other.AppliedFilters, AppliedFilters) && Equals(other.DeliveryNotes, DeliveryNotes);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact runtime type, so a derived instance is never equal to this type.
            return obj.GetType() == typeof(DeliveryNotesReportPrintData) && Equals((DeliveryNotesReportPrintData)obj);
        }

        public override int GetHashCode()
        {
            // Folds each field in turn as hash = hash * 397 XOR field, letting overflow wrap. The
            // array fields contribute reference-based hashes, which keeps the hash consistent with
            // the reference comparison in Equals.
            unchecked
            {
                var hashCode = IncludeDeliveryNotes.GetHashCode();
                hashCode = (hashCode * 397) ^ FromBusinessDay.GetHashCode();
                hashCode = (hashCode * 397) ^ ToBusinessDay.GetHashCode();
                hashCode = (hashCode * 397) ^ TotalGrossAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ TotalNetAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ TotalTaxAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ TotalSurchargeAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ DeliveryNotesCount;
                hashCode = (hashCode * 397) ^ ClosedDeliveryNotesCount;
                hashCode = (hashCode * 397) ^ (AppliedFilters != null ? AppliedFilters.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (DeliveryNotes != null ? DeliveryNotes.GetHashCode() : 0);
                return hashCode;
            }
        }
        #endregion
    }
}
