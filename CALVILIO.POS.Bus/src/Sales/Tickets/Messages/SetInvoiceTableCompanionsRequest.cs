/*
 * Request message with an invoice id, defaulting to 0, and a nullable int TableCompanions. Because
 * TableCompanions starts null, an unset value differs from 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetInvoiceTableCompanionsRequest : AbstractMessage
    {
        public SetInvoiceTableCompanionsRequest()
        {
            InvoiceId = 0;
            TableCompanions = null;
        }

        public int InvoiceId { get; set; }
        public int? TableCompanions { get; set; }
    }
}
