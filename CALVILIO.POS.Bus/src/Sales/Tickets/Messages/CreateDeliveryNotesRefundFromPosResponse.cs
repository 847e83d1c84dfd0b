/*
 * Reply holding a SaleDTO; the constructor creates an empty one so readers of a new response find
 * a non-null Sale.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateDeliveryNotesRefundFromPosResponse : AbstractMessage
    {
        public CreateDeliveryNotesRefundFromPosResponse()
        {
            this.Sale = new SaleDTO();
        }

        public SaleDTO Sale { get; set; }
    }
}
