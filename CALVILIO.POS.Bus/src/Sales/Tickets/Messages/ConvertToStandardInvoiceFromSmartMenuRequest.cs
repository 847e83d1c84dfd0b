/*
 * Request naming a ticket by a Guid rather than an int id, with a SmartMenuInvoiceCustomerDTO.
 * Like its response, it has no TypeScriptMessage attribute.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    public class ConvertToStandardInvoiceFromSmartMenuRequest : AbstractMessage
    {
        public ConvertToStandardInvoiceFromSmartMenuRequest()
        {
            // Guid.Empty serves as the unset value, because Guid is a non-nullable struct.
            this.TicketGlobalId = Guid.Empty;
            this.Customer = new SmartMenuInvoiceCustomerDTO();
        }

        public Guid TicketGlobalId { get; set; }
        public SmartMenuInvoiceCustomerDTO Customer { get; set; }
    }
}
