/*
 * Asks to add payments and a prepaid amount to one delivery note. The constructor starts the id
 * and amount at zero and Payments as an empty array, so a request built without payments still
 * sends a non-null list.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using Common.Messages;
    using POS.Common;
    using DTOs;

    [TypeScriptMessage]
    public class AddDeliveryNotePaymentsRequest : AbstractMessage
    {
        public AddDeliveryNotePaymentsRequest()
        {
            DeliveryNoteId = 0;
            Payments = new PaymentDTO[] { };
            PrepayAmount = 0;
        }

        public int DeliveryNoteId { get; set; }

        public PaymentDTO[] Payments { get; set; }

        public decimal PrepayAmount { get; set; }
    }
}
