/*
 * Asks for all users' fingerprints; it has no parameters of its own.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class GetUsersFingerprintsRequest : AbstractMessage
    {
        public GetUsersFingerprintsRequest()
        {
        }
    }
}
