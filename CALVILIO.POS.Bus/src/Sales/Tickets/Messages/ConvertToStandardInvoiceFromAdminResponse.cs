/*
 * Response with no fields beyond those AbstractMessage defines. Unlike the POS variant, it returns
 * no sale.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class ConvertToStandardInvoiceFromAdminResponse: AbstractMessage
    {
        public ConvertToStandardInvoiceFromAdminResponse()
        {
        }
    }
}
