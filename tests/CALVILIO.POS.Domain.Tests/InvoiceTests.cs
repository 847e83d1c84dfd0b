/*
 * Checks that an invoice built from the sample overpaid ticket gives the surplus back as change on
 * the cash payment only.
 */
using System.Linq;
using CALVILIO.POS.Domain.Documents;
using Xunit;

namespace CALVILIO.POS.Domain.Tests
{
    public class InvoiceTests
    {
        [Fact]
        public void InvoicingAnOverpaidTicketGivesTheChangeBackInCashOnly()
        {
            // The sample ticket nets 30.49; it is paid with net - 3 in cash and 5 by cheque.
            var invoice = SampleDocuments.CreateInvoice();

            var cash = invoice.Payments.Single(x => x.Method.IsCash);
            var cheque = invoice.Payments.Single(x => !x.Method.IsCash);
            Assert.Equal(30.49m, invoice.Amount.Net);
            // Cash of 27.49 plus 5 by cheque is 32.49, or 2.00 over the net of 30.49, and all of
            // that 2.00 is change on the cash payment.
            Assert.Equal(2.00m, cash.ChangeAmount);
            Assert.Equal(0m, cheque.ChangeAmount);
            // Whatever the split, paid less change over all payments must equal the net amount.
            Assert.Equal(invoice.Amount.Net, invoice.Payments.Sum(x => x.PaidAmount - x.ChangeAmount));
        }
    }
}
