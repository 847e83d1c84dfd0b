/*
 * Reply carrying a SaleDTO, which the constructor fills with an empty instance so Sale is non-null
 * until replaced.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateDeliveryNotesInvoiceFromPosResponse : AbstractMessage
    {
        public CreateDeliveryNotesInvoiceFromPosResponse()
        {
            this.Sale = new SaleDTO();
        }

        public SaleDTO Sale { get; set; }
    }
}
