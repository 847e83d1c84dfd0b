/*
 * Reply to adding delivery-note payments, wrapping the resulting sale. The constructor creates an
 * empty SaleDTO, so Sale is never null on a new instance.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using Common.Messages;
    using DTOs;
    using POS.Common;

    [TypeScriptMessage]
    public class AddDeliveryNotePaymentsResponse : AbstractMessage
    {
        public AddDeliveryNotePaymentsResponse()
        {
            Sale = new SaleDTO();
        }

        public SaleDTO Sale { get; set; }
    }
}
