/*
 * Passes messages marked IHubClientToHubMessage to a remote hub set with UseUrl and returns the
 * reply.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.ApplicationCore.Services
{
    public interface IRemoteHubProxy
    {
        void UseUrl(string hubUrl);
        AbstractMessage Process<T>(T message) where T : AbstractMessage, IHubClientToHubMessage;
    }
}
