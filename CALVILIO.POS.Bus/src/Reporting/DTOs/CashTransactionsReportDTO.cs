/*
 * Report envelope with a From/To range, company description and details, and an array of
 * CashTransactionDTO rows. The constructor starts with MinValue dates, an empty array and empty
 * strings.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CashTransactionsReportDTO
    {
        public CashTransactionsReportDTO()
        {
            this.To = DateTime.MinValue;
            this.From = DateTime.MinValue;
            this.CashTransactions = new CashTransactionDTO[] { };
            this.CompanyDescription = string.Empty;
            this.CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        public CashTransactionDTO[] CashTransactions { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
