using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus
{
    /// <summary>
    /// Interfaç del bus que processa els missatges
    /// </summary>
    public interface IBus
    {
        /// <summary>
        /// Synchronous: the caller receives the response message as the return value.
        /// </summary>
        AbstractMessage Process(AbstractMessage message);
    }
}
