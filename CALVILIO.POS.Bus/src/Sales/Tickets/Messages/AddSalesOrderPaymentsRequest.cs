/*
 * Asks to add payments and a prepaid amount to one sales order. Payments starts as an empty array
 * rather than null, and OrderId and PrepayAmount start at zero.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using Common.Messages;
    using DTOs;
    using POS.Common;

    [TypeScriptMessage]
    public class AddSalesOrderPaymentsRequest : AbstractMessage
    {
        public AddSalesOrderPaymentsRequest()
        {
            OrderId = 0;
            Payments = new PaymentDTO[] { };
            PrepayAmount = 0;
        }

        public int OrderId { get; set; }

        public PaymentDTO[] Payments { get; set; }

        public decimal PrepayAmount { get; set; }
    }
}
