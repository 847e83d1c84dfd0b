/*
 * Holds the figures of a cash-control status report as settable properties; TotalValues is set on
 * its own and is not derived from CoinsValues and NotesValues.
 */
using System;

namespace CALVILIO.POS.Domain.Accounting
{
    public class CashControlStatusReport
    {
        public string FiscalName { get; set; }
        public string Cif { get; set; }
        public DateTime Date { get; set; }
        public string UserName { get; set; }
        public string PosName { get; set; }

        public decimal RemainingChange { get; set; }
        public decimal CoinsValues { get; set; }
        public decimal NotesValues { get; set; }
        public decimal TotalValues { get; set; }
    }
}
