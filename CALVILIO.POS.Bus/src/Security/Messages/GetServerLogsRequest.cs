/*
 * Asks for the server logs; it has no parameters of its own.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class GetServerLogsRequest : AbstractMessage
    {
        public GetServerLogsRequest()
        {
        }
    }
}
