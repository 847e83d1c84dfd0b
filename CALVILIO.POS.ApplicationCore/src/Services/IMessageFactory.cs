/*
 * Creates bus messages of any AbstractMessage type that has a parameterless constructor, and
 * describes the sender.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.ApplicationCore.Services
{
    public interface IMessageFactory
    {
        T Create<T>() where T : AbstractMessage, new();
        SenderDTO GetSender();
    }
}
