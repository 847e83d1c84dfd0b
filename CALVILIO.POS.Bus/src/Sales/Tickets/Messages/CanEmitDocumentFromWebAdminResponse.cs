/*
 * Response with a CanEmit flag and a Message string. They start false and empty, so an unset reply
 * leaves CanEmit false.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CanEmitDocumentFromWebAdminResponse : AbstractMessage
    {
        public CanEmitDocumentFromWebAdminResponse()
        {
            this.CanEmit = false;
            this.Message = "";
        }
        public bool CanEmit { get; set; }
        public string Message { get; set; }
    }
}
