/*
 * Empty reply to CancelEmailingRequest; it adds no fields to those it inherits from
 * AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class CancelEmailingResponse : AbstractMessage
    {
        public CancelEmailingResponse()
        {
        }
    }
}
