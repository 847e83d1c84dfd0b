/*
 * Reply message that returns a SaleDTO; the constructor fills Sale with an empty instance, so a
 * newly built response has a non-null Sale.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateDeliveryNoteFromPosResponse : AbstractMessage
    {
        public CreateDeliveryNoteFromPosResponse()
        {
            this.Sale = new SaleDTO();
        }

        public SaleDTO Sale { get; set; }
    }
}
