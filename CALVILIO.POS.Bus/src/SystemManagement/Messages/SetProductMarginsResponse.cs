/*
 * Response message with no fields; its arrival alone answers the margins request.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class SetProductMarginsResponse : PosMessages.AbstractMessage
    {
        public SetProductMarginsResponse()
        {
        }
    }
}
