/*
 * Response pairing a CanCancel flag with a Message string. The defaults are false and an empty
 * string, so a reply nobody fills in reads as not cancellable.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CanCancelDocumentFromWebAdminResponse : AbstractMessage
    {
        public CanCancelDocumentFromWebAdminResponse()
        {
            this.CanCancel = false;
            this.Message = "";
        }
        public bool CanCancel { get; set; }
        public string Message { get; set; }
    }
}
