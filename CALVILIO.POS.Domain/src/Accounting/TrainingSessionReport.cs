/*
 * Flat data for a training session report, with document and payment totals summed on each read.
 * Documents and Payments start null, so either total throws ArgumentNullException until its array
 * is assigned.
 */
using System;
using System.Linq;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Domain.Accounting
{
    public class TrainingSessionReport
    {
        public string FiscalName { get; set; }
        public string Cif { get; set; }
        public string PosName { get; set; }
        public DateTime BusinessDay { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public DocumentAccountEntry[] Documents { get; set; }
        public PaymentAccountEntry[] Payments { get; set; }

        public decimal DocumentsTotal 
        {
            get { return this.Documents.Sum(x => x.TotalAmount); }
        }

        public decimal PaymentsTotal
        {
            get { return this.Payments.Sum(x => x.Amount); }
        }
    }
}
