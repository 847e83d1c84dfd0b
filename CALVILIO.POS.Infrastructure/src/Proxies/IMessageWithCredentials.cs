/*
 * A message that accepts credentials assigned to it before it is sent.
 */
namespace CALVILIO.POS.Infrastructure.Proxies
{
    public interface IMessageWithCredentials
    {
        void SetCredentials(MessageCredentials credentials);
    }
}
