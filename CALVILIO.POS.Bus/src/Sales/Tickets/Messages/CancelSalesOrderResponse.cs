/*
 * Response with a Success flag and an ErrorMessage, which start false and empty, so a sender has
 * to set Success explicitly.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CancelSalesOrderResponse: AbstractMessage
    {
        public CancelSalesOrderResponse()
        {
            this.Success = false;
            this.ErrorMessage = string.Empty;
        }

        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
    }
}
