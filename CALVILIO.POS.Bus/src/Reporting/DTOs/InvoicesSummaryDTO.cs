/*
 * Summarises invoices over a business-day range. It holds gross, net, tax and surcharge totals,
 * separate counts of basic and standard invoices and of basic and standard refunds, description
 * lines, and a flag for summary tickets. The constructor sets every figure to zero and the flag to
 * false.
 */
using System;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    [TypeScriptMessage]
    public class InvoicesSummaryDTO
    {
        public InvoicesSummaryDTO()
        {
            IncludeSummaryTickets = false;
            TotalGrossAmount = decimal.Zero;
            TotalNetAmount = decimal.Zero;
            TotalTaxAmount = decimal.Zero;
            BasicInvoicesCount = 0;
            StandardInvoicesCount = 0;
            Descriptions = new string[0];
            // Both ends of the range default to the date part of SystemTime.NowTruncToSeconds,
            // which gives a one-day range on the current date.
            FromBusinessDay = SystemTime.NowTruncToSeconds().Date;
            ToBusinessDay = SystemTime.NowTruncToSeconds().Date;
            BasicRefundCount = 0;
            StandardRefundCount = 0;
            TotalSurchargeAmount = decimal.Zero;
        }

        public bool IncludeSummaryTickets { get; set; }
        public decimal TotalGrossAmount { get; set; }
        public decimal TotalNetAmount { get; set; }
        public int BasicInvoicesCount { get; set; }
        public int StandardInvoicesCount { get; set; }
        public string[] Descriptions { get; set; }
        public DateTime FromBusinessDay { get; set; }
        public DateTime ToBusinessDay { get; set; }
        public decimal TotalTaxAmount { get; set; }
        public int BasicRefundCount { get; set; }
        public int StandardRefundCount { get; set; }
        public decimal TotalSurchargeAmount { get; set; }
    }
}
