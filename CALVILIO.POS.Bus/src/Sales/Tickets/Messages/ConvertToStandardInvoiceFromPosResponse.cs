/*
 * Response returning a SaleDTO, created empty in the constructor so Sale is non-null until a
 * sender fills it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class ConvertToStandardInvoiceFromPosResponse : AbstractMessage
    {
        public ConvertToStandardInvoiceFromPosResponse()
        {
            this.Sale = new SaleDTO();
        }

        public SaleDTO Sale { get; set; }
    }
}
