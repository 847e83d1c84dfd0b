/*
 * Serializes this frame as the bytes FrameBuilder builds from the single text ACK.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class AckFrame : IFrame
    {
        public byte[] ToByteArray()
        {
            return new FrameBuilder()
                .Add("ACK")
                .Build();
        }
    }
}
