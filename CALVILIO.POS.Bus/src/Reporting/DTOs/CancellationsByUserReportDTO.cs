/*
 * One cancellation line: user id and name, product id and name, reason, amount, quantity, prepared
 * and printed flags, document text and date. The constructor zeroes numbers, clears flags and
 * strings, and takes Date from SystemTime.Now().
 */
using CALVILIO.Common.System;
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CancellationsByUserReportDTO
    {
        public CancellationsByUserReportDTO()
        {
            this.UserId = 0;
            this.UserName = "";
            this.ProductId = 0;
            this.ProductName = "";
            this.Reason = "";
            this.CancellationAmount = 0;
            this.Quantity = 0;
            this.IsPrepared = false;
            this.IsPrinted = false;
            this.Document = string.Empty;
            // The date comes from SystemTime.Now() rather than DateTime.Now, so a fresh row
            // carries whatever time that helper reports.
            this.Date = CALVILIO.Common.System.SystemTime.Now();
        }

        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Reason { get; set; }
        public bool IsPrepared { get; set; }
        public decimal CancellationAmount { get; set; }
        /// <summary>
        /// A decimal, so fractional quantities such as 0.5 can be recorded.
        /// </summary>
        public decimal Quantity { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public bool IsPrinted { get; set; }
        public DateTime Date { get; set; }
        public string Document { get; set; }
    }
}
