/*
 * Response with no members of its own; anything it carries comes from AbstractMessage, and its
 * constructor does nothing.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateDeliveryNotesInvoiceFromAdminRespone : AbstractMessage
    {
        public CreateDeliveryNotesInvoiceFromAdminRespone()
        {
        }
    }
}
