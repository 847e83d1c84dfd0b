/*
 * Reply to logout; it declares no members beyond the base message type.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class LogoutResponse : AbstractMessage
    {
        public LogoutResponse()
        {
        }
    }
}
