/*
 * Request naming a basic invoice, with ConvertToStandardInvoiceParamsFromPosDTO, as the POS-side
 * counterpart of the admin conversion request. BasicInvoiceId starts at 0 and Params starts
 * non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class ConvertToStandardInvoiceFromPosRequest : AbstractMessage
    {
        public ConvertToStandardInvoiceFromPosRequest()
        {
            this.BasicInvoiceId = 0;
            this.Params = new ConvertToStandardInvoiceParamsFromPosDTO();
        }

        public int BasicInvoiceId { get; set; }
        public ConvertToStandardInvoiceParamsFromPosDTO Params { get; set; }
    }
}
