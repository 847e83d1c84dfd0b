/*
 * Passes a message to the local server and returns the resulting message.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.ServerCfgApplication.Services
{
    public interface ILocalServerProxy
    {
        AbstractMessage Process(AbstractMessage message);
    }
}
