/*
 * A protocol frame that can serialize itself to raw bytes.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public interface IFrame
    {
        byte[] ToByteArray();
    }
}
