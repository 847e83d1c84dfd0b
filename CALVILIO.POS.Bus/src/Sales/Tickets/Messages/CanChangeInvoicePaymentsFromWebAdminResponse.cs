/*
 * Response reporting whether invoice payments can be changed, with a Reason string and an
 * AmountToChange decimal. The defaults are false, empty and zero, so an untouched reply leaves
 * CanBeChanged false with nothing to change.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CanChangeInvoicePaymentsFromWebAdminResponse : AbstractMessage
    {
        public CanChangeInvoicePaymentsFromWebAdminResponse()
        {
            this.CanBeChanged = false;
            this.Reason = string.Empty;
            this.AmountToChange = decimal.Zero;
        }

        public bool CanBeChanged { get; set; }

        public string Reason { get; set; }

        public decimal AmountToChange { get; set; }
    }
}
