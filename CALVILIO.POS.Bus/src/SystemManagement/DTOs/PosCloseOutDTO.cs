/*
 * Summary of one POS session close-out, covering who opened and closed it and when, and the
 * business day. It holds cash amounts at the start and the expected and actual end, the
 * discrepancy, sales and cash totals, per-method payment totals and any incident text.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class PosCloseOutDTO
    {
        public PosCloseOutDTO()
        {
            Id = 0;
            // The constructor starts the dates at DateTime.MinValue and the text fields it sets at
            // empty strings, so those unset values are placeholders rather than nulls.
            BusinessDay = DateTime.MinValue;
            OpenerUser = "";
            OpenDate = DateTime.MinValue;
            CloserUser = "";
            CloseDate = DateTime.MinValue;
            CashInitialAmount = 0.00m;
            CashExpectedEndAmount = 0.00m;
            CashActualEndAmount = 0.00m;
            Incident = "";
            Payments = [];
            HasIncident = false;
            CashDiscrepancyAmount = 0.00m;
            TotalSales = 0.00m;
            TotalCashTransactions = 0.00m;
            VerificationCode = string.Empty;
        }
        public int Id { get; set; }
        public string Pos { get; set; }
        public DateTime BusinessDay { get; set; }
        public string OpenerUser { get; set; }
        public DateTime OpenDate { get; set; }
        public string CloserUser { get; set; }
        public DateTime CloseDate { get; set; }
        public decimal CashInitialAmount { get; set; }
        public decimal CashExpectedEndAmount { get; set; }
        public decimal CashActualEndAmount { get; set; }
        public string Incident { get; set; }
        /// <summary>
        /// HasIncident and Incident are separate fields, and the constructor does not set either
        /// one from the other.
        /// </summary>
        public bool HasIncident { get; set; }
        public decimal CashDiscrepancyAmount { get; set; }
        public PaymentTotalDTO[] Payments { get; set; }
        public decimal TotalCashTransactions { get; set; }
        public decimal TotalSales { get; set; }
        public string VerificationCode { get; set; }
    }
}
