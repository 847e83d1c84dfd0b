/*
 * Asks for the web admin defaults; it has no parameters of its own.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class GetWebAdminDefaultsRequest : AbstractMessage
    {
        public GetWebAdminDefaultsRequest()
        {
        }
    }
}
