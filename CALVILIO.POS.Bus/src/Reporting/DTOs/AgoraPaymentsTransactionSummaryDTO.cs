/*
 * A shorter transaction record holding only date, PSP, error, status and amount. The constructor
 * gives each field a non-null start: a MinValue date, empty strings, None and zero.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class AgoraPaymentsTransactionSummaryDTO
    {
        public AgoraPaymentsTransactionSummaryDTO()
        {
            this.Date = DateTime.MinValue;
            this.PSP = string.Empty;
            this.Error = AgoraPaymentsTransactionError.None;
            this.Status = string.Empty;
            this.Amount = 0;
        }

        public DateTime Date { get; set; }
        public string PSP { get; set; }
        public AgoraPaymentsTransactionError Error { get; set; }
        public string Status { get; set; }
        public Decimal Amount { get; set; }
    }
}
