/*
 * Request naming a basic invoice by BasicInvoiceId, with
 * ConvertToStandardInvoiceParamsFromAdminDTO. The id starts at 0 and Params starts as a new
 * instance, so the params object is not null after construction.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class ConvertToStandardInvoiceFromAdminRequest: AbstractMessage
    {
        public ConvertToStandardInvoiceFromAdminRequest()
        {
            this.BasicInvoiceId = 0;
            this.Params = new ConvertToStandardInvoiceParamsFromAdminDTO();
        }

        public int BasicInvoiceId { get; set; }
        public ConvertToStandardInvoiceParamsFromAdminDTO Params { get; set; }
    }
}
